/*
 * Holds one KEY=value entry of a scenario definition and converts its text value. Scalars go
 * through Convert or ConvertUtil, lists are '|'-separated items, and matrices are parenthesised
 * rows separated by ',' with cells separated by '|'. The static MakeListStr and MakeMatrixStr
 * overloads produce those same formats, so their output can be read back by parsingValue_list* and
 * parsingValue_matrix_toDouble.
 */
using InstrumentMx;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ScenarioGenerator
{
    public class InputKeyValue
    {


        public enum _Type
        {
            Value,
            Array,
            Matrix
        }

        public InputKeyValue()
        {

        }

        public string KeyName_ { get; set; }

        public string Value_ { get; set; }

        /// <summary>
        /// Separates list items and, within a matrix, the cells of one row; the next field
        /// separates matrix rows.
        /// </summary>
        private static char variable_delimiter = '|';
        private static char variable_matrix_delimiter = ',';

        public string build_contents()
        {

            return KeyName_ + "=" + Value_ + ";";
        }

        /// <summary>
        /// Splits on '|' and drops empty pieces, so "A|B|" and "|A||B" both give [A, B] and an
        /// empty Value_ gives an empty list. Value_ must be non-null.
        /// </summary>
        public List<string> parsingValue_list()
        {

            var splited = Value_.Split(variable_delimiter);

            var v_list = splited.Where(str => str != "").ToList();

            return v_list;
        }

        /// <summary>
        /// Same items as parsingValue_list, copied into an ObservableCollection so a view can bind
        /// to them.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<string> parsingValue_list2()
        {

            System.Collections.ObjectModel.ObservableCollection<string> result
                         = new System.Collections.ObjectModel.ObservableCollection<string>();

            var v_list = parsingValue_list();
 
            foreach (var str in v_list)
            {
                result.Add(str);
            }
            
            return result;
        }

        public List<double> parsingValue_list_toDouble()
        {

            var splited = Value_.Split(variable_delimiter).ToList();

            var value_list = new List<double>();


            foreach (var value in splited)
            {
                if (value != "")
                {
                    value_list.Add(Convert.ToDouble(value));
                }
            }

            return value_list;
        }

        /// <summary>
        /// Same splitting, but through Convert.ToBoolean, which accepts "true" or "false" in any
        /// letter case and throws FormatException on anything else.
        /// </summary>
        public List<bool> parsingValue_list_toBoolean()
        {

            var splited = Value_.Split(variable_delimiter).ToList();

            var value_list = new List<bool>();


            foreach (var value in splited)
            {
                if (value != "")
                {
                    value_list.Add(Convert.ToBoolean(value));
                }
            }

            return value_list;
        }

        /// <summary>
        /// Appends each item followed by '|', so [A, B] gives "A|B|" and an empty list gives "".
        /// The list itself must be non-null.
        /// </summary>
        public static string MakeListStr(List<string> values)
        {
            var builder = new StringBuilder();
            foreach (string value in values)
            {
                builder.Append(value + "|");
            }

            string result = builder.ToString();
            return result.Substring(0, result.Length);
        }

        /// <summary>
        /// Same list format with a "name=" prefix and a closing ';'. For example, ("K", [A]) gives
        /// "K=A|;", a complete entry without a newline.
        /// </summary>
        public static string MakeListStr(string name, List<string> values)
        {
            var builder = new StringBuilder();
            builder.Append(name + "=");
            foreach (string value in values)
            {
                builder.Append(value + "|");
            }

            string result = builder.ToString();
            return result + ";";
        }

        /// <summary>
        /// The separator after each cell depends on its position: '|' unless it is the last cell of
        /// its row, then ',' unless that row is also the last. So [[1,2],[3,4]] gives "(1|2,3|4)",
        /// and an empty matrix gives "()".
        /// </summary>
        public static string MakeMatrixStr(List<List<string>> mat)
        {
            var builder = new StringBuilder();
            builder.Append("(");
            for(int i = 0; i < mat.Count; i ++)
            {
                for(int j = 0; j < mat[i].Count; j ++)
                {
                    if(j != mat[i].Count - 1)
                    {
                        builder.Append(mat[i][j]+ "|");
                    }else if(i != mat.Count - 1)
                    {
                        builder.Append(mat[i][j] + ",");
                    }
                    else
                    {
                        builder.Append(mat[i][j]);
                    }
                }
            }
            builder.Append(")");
            return builder.ToString();
        }

        /// <summary>
        /// Same layout for doubles, each formatted by string concatenation.
        /// </summary>
        public static string MakeMatrixStr(List<List<double>> mat)
        {
            var builder = new StringBuilder();
            builder.Append("(");
            for (int i = 0; i < mat.Count; i++)
            {
                for (int j = 0; j < mat[i].Count; j++)
                {
                    if (j != mat[i].Count - 1)
                    {
                        builder.Append(mat[i][j] + "|");
                    }
                    else if (i != mat.Count - 1)
                    {
                        builder.Append(mat[i][j] + ",");
                    }
                    else
                    {
                        builder.Append(mat[i][j]);
                    }
                }
            }
            builder.Append(")");
            return builder.ToString();
        }

        /// <summary>
        /// Named form of the double overload; unlike MakeListStr(name, ...), it adds no trailing
        /// ';'.
        /// </summary>
        public static string MakeMatrixStr(string name, List<List<double>> mat)
        {
            var builder = new StringBuilder();
            builder.Append(name + "=(");
            for (int i = 0; i < mat.Count; i++)
            {
                for (int j = 0; j < mat[i].Count; j++)
                {
                    if (j != mat[i].Count - 1)
                    {
                        builder.Append(mat[i][j] + "|");
                    }
                    else if (i != mat.Count - 1)
                    {
                        builder.Append(mat[i][j] + ",");
                    }
                    else
                    {
                        builder.Append(mat[i][j]);
                    }
                }
            }
            builder.Append(")");
            return builder.ToString();
        }

        /// <summary>
        /// Same as the named overload, but rows are arrays and their length comes from Length.
        /// </summary>
        public static string MakeMatrixStr(string name, List<double[]> mat)
        {
            var builder = new StringBuilder();
            builder.Append(name + "=(");
            for (int i = 0; i < mat.Count; i++)
            {
                for (int j = 0; j < mat[i].Length; j++)
                {
                    if (j != mat[i].Length - 1)
                    {
                        builder.Append(mat[i][j] + "|");
                    }
                    else if (i != mat.Count - 1)
                    {
                        builder.Append(mat[i][j] + ",");
                    }
                    else
                    {
                        builder.Append(mat[i][j]);
                    }
                }
            }
            builder.Append(")");
            return builder.ToString();
        }
 

        public List<List<double>> parsingValue_matrix_toDouble()
        {
            List<List<double>> value_list = new List<List<double>>();
            var entire_str = Value_.Replace("(", "");
            entire_str = entire_str.Replace(")", "");

            var splited = entire_str.Split(variable_matrix_delimiter).ToList();

            int row_index = 0;

            foreach(var row_str in splited)
            {
                var row = row_str.Split(variable_delimiter).ToList();
                value_list.Add(new List<double>());
                foreach (var cell in row)
                {
                    value_list[row_index].Add(Convert.ToDouble(cell));
                    
                }

                row_index++;

            }

            return value_list;
        }


        public bool ToBool()
        {
            return ConvertUtil.ToBool(Value_);
        }

        public DateTime ToDateTime()
        {
            return ConvertUtil.ToDateTime(Value_, "yyyyMMdd");
        }

        public DayCounterEnum ToDayCounter()
        {
            return ConvertUtil.ToDayCounter(Value_);
        }

        public Compounding ToCompounding()
        {
            return ConvertUtil.ToCompounding(Value_);
        }

        public int ToInt()
        {
            return Convert.ToInt32(Value_);
        }

        public double ToDouble()
        {
            return Convert.ToDouble(Value_);
        }

        /// <summary>
        /// Case-insensitive parse. An unknown or null name leaves e at default(EnumType), the zero
        /// value, without any exception.
        /// </summary>
        public EnumType ToEnum<EnumType>() where EnumType: struct
        {
            EnumType e;
            Enum.TryParse<EnumType>(Value_, true, out e) ;
            return e;

        }

        /// <summary>
        /// Non-generic form for a Type known only at run time; unlike ToEnum&lt;T&gt;, it throws
        /// ArgumentException on an unknown name.
        /// </summary>
        internal object ToEnum(Type _type)
        {
            return Convert.ChangeType(Enum.Parse(_type, Value_, true), _type);
        }
    }


}
