/*
 * Holds a square correlation matrix as rows of Corr cells, plus a parallel list of factor names.
 * Row i, cell k of every row and name i all refer to the same factor position, so every edit must
 * move or remove the matching row, the matching cell in each row and the matching name together.
 * The matrix is read from key/value input in editor_build or from JSON in load_from_json, and
 * written back as text by build_contents in its current order. Between those steps, factors can be
 * added or removed one at a time, or moved as blocks up or down.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using InstrumentMx;
using Newtonsoft.Json.Linq;
using System.ComponentModel;

namespace ScenarioGenerator
{
    public class CorrelationData : INotifyPropertyChanged
    {
        #region Constructor
        /// <summary>
        /// The add and remove accessors use a compare-and-swap loop: they read the current
        /// delegate, build the combined or reduced one, and store it only if the field still holds
        /// what was read; otherwise they retry, so handlers added at the same time on other threads
        /// are not lost.
        /// </summary>
        private PropertyChangedEventHandler propertyChanged;
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler handler = propertyChanged;
                PropertyChangedEventHandler handler2;
                do
                {
                    handler2 = handler;
                    PropertyChangedEventHandler value2 = (PropertyChangedEventHandler) Delegate.Combine(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref propertyChanged, value2,
                        handler2);
                } while (handler != handler2);
            }
            remove
            {
                PropertyChangedEventHandler handler = propertyChanged;
                PropertyChangedEventHandler handler2;
                do
                {
                    handler2 = handler;
                    var value2 = (PropertyChangedEventHandler) Delegate.Remove(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref propertyChanged, value2, handler2);
                } while (handler != handler2);
            }
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            // Copying the field to a local means a handler removed between the null check and the
            // call cannot cause a null invocation.
            PropertyChangedEventHandler handler = propertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        public CorrelationData()
        {
            Matrix_ = new ObservableCollection<CorrRow>();
            corrList_ = new ObservableCollection<string>();
        }

        #endregion

        /// <summary>
        /// One matrix cell. First_ names the row factor and Second_ names the column factor. Only
        /// Value_ raises a change notification, so edits to the names are not pushed to bound
        /// views.
        /// </summary>
        public class Corr : INotifyPropertyChanged
        {
            private PropertyChangedEventHandler propertyChanged;
            public event PropertyChangedEventHandler PropertyChanged
            {
                add
                {
                    PropertyChangedEventHandler handler = propertyChanged;
                    PropertyChangedEventHandler handler2;
                    do
                    {
                        handler2 = handler;
                        PropertyChangedEventHandler value2 = (PropertyChangedEventHandler) Delegate.Combine(handler2, value);
                        handler = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref propertyChanged,
                            value2, handler2);
                    } while (handler != handler2);
                }
                remove
                {
                    PropertyChangedEventHandler handler = propertyChanged;
                    PropertyChangedEventHandler handler2;
                    do
                    {
                        handler2 = handler;
                        var value2 = (PropertyChangedEventHandler) Delegate.Remove(handler2, value);
                        handler = System.Threading.Interlocked.CompareExchange(ref propertyChanged, value2, handler2);
                    } while (handler != handler2);
                }
            }

            protected void RaisePropertyChanged(string propertyName)
            {
                PropertyChangedEventHandler handler = propertyChanged;
                if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
            }

            #region Constructor

            public Corr()
            {
                IsEnable_ = false;
            }

            #endregion

            private double value_;

            public string First_ { get; set; }
            public string Second_ { get; set; }


            public double Value_
            {
                get { return value_; }
                set
                {
                    // Setting the same value raises nothing; because NaN never equals itself,
                    // assigning NaN raises a notification every time.
                    if (value_ != value)
                    {
                        value_ = value;
                        RaisePropertyChanged("Value_");
                    }
                }
            }

            public bool IsEnable_
            {
                get;
                set;
            }
        }

        /// <summary>
        /// One matrix row. Its name is not stored; it is read from the first cell, so a row with no
        /// cells throws when First_ is read.
        /// </summary>
        public class CorrRow
        {
            #region Properties

            public string First_
            {
                // The row name is upper-cased here, but the cell names keep whatever case they
                // were given.
                get { return Data_[0].First_.ToUpper(); }
            }


            public ObservableCollection<Corr> Data_ { get; set; }

            #endregion

            #region Constructor

            public CorrRow()
            {
                Data_ = new ObservableCollection<Corr>();
            }

            public Corr GetCorr(string name)
            {
                // Matches Second_ exactly and case-sensitively; returns null when no cell matches.
                return Data_.FirstOrDefault(c => c.Second_ == name);
            }
            #endregion

            public int Count_
            {
                get { return Data_.Count; }
            }
        }


        #region Properties

        public ObservableCollection<CorrRow> Matrix_ { get; set; }

        private ObservableCollection<string> corrList_;


        public ObservableCollection<string> CorrList_
        {
            get { return corrList_; }
            set
            {
                if (corrList_ != value)
                {
                    corrList_ = value;
                    RaisePropertyChanged("CorrList_");
                }
            }
        }


        #endregion

        public CorrRow GetCorrRow(string name)
        {
            // Compares against the upper-cased row name, so a name in lower or mixed case never
            // matches; returns null when there is no match.
            return Matrix_.FirstOrDefault(c => c.First_ == name);
        }

        public string build_contents(BuildError buildError)
        {
            StringBuilder builder = new StringBuilder();

            // Writes two lines, CORR_LIST and CORR_MATRIX, each ending in ";". The values are read
            // cell by cell in their current positions, so any moves made since loading are
            // reflected in the output.
            builder.AppendLine("CORR_LIST=" + InputKeyValue.MakeListStr(corrList_.ToList()) + ";");
            List<List<double>> corr_matrix = new List<List<double>>();
            for (int i = 0; i < Matrix_.Count; i++)
            {
                List<double> sub_columns = new List<double>();
                for (int k = 0; k < Matrix_[i].Count_; k++)
                {
                    sub_columns.Add(Matrix_[i].Data_[k].Value_);
                }
                corr_matrix.Add(sub_columns);
            }
            builder.AppendLine("CORR_MATRIX=" + InputKeyValue.MakeMatrixStr(corr_matrix) + ";");

            return builder.ToString();
        }

        public void editor_build(Dictionary<string, InputKeyValue> KeyMap)
        {
            // Reloading replaces all rows. CORR_MATRIX is required: the dictionary indexer throws
            // if that key is absent.
            Matrix_.Clear();

            List<List<double>> corr_matrix = KeyMap["CORR_MATRIX"].parsingValue_matrix_toDouble();
            // The field is set directly, so no CorrList_ change notification is raised. Without
            // CORR_LIST the names are empty, one per matrix row.
            corrList_ = KeyMap.ContainsKey("CORR_LIST") ? KeyMap["CORR_LIST"].parsingValue_list2() : new ObservableCollection<string>(Enumerable.Repeat("", corr_matrix.Count));

            // If the name count differs from the row count, as many empty names as there are rows
            // are appended. For example, 2 names and 3 rows become 5 names, so every index i and k
            // used below stays in range.
            if (corrList_.Count != corr_matrix.Count)
            {
                MainWindow.OutputViewModel_.addWarning("correlation list and data size is missmatched");
                MainWindow.OutputViewModel_.addWarning("list : " + corrList_.Count + " , data : " + corr_matrix.Count);

                for (int i = 0; i < corr_matrix.Count; i++)
                {
                    corrList_.Add("");
                }
            }

            // Builds one row per matrix row. Cell (i,k) takes name i as its row name and name k as
            // its column name; for example, with names A and B, cell (0,1) is A/B.
            for (int i = 0; i < corr_matrix.Count; i++)
            {
                Matrix_.Add(new CorrRow());
                for (int k = 0; k < corr_matrix[i].Count; k++)
                {
                    Matrix_[i].Data_.Add(new Corr { First_ = corrList_[i], Second_ = corrList_[k], Value_ = corr_matrix[i][k] });
                }
            }
        }

        //first => under , second => up

        public void swapPositionUp(int firstindex_firstfactor_matrixpos,int first_factor, int secondindex_firstfactor_matrixpos, int second_factor)
        {
            //선택한 인덱스가 첫번째 factor일 경우
            if (firstindex_firstfactor_matrixpos == 0)
            {
                // Here the first block is the one below and the second block is the one above.
                // When the lower block already starts at position 0 there is nothing above it, so
                // nothing changes.
                return;
            }
            

            //먼저 리스트 사이즈를 구한다.
            int size = Matrix_.Count;

            for (int i = 0; i < first_factor; i++)
            {
                // Each step removes an item and reinserts it higher. For rows [a,b,c,d,e] with
                // first=3, first_factor=2 and second=1, Move(3,1) gives [a,d,b,c,e] and Move(4,2)
                // gives [a,d,e,b,c], so the lower block ends up above the upper one.
                Matrix_.Move(firstindex_firstfactor_matrixpos + i, secondindex_firstfactor_matrixpos + i);
                
            }

            for (int i = 0; i < first_factor; i++)
            {
                // The same moves are applied to the cells of every row. This reorders the columns
                // to match the rows, which relies on the matrix being square.
                for (int k = 0; k < size; k++)
                {
                    Matrix_[k].Data_.Move(firstindex_firstfactor_matrixpos + i, secondindex_firstfactor_matrixpos + i);
                }
            }

            for (int i = 0; i < first_factor; i++)
            {
                // Moving the names the same way keeps name i aligned with row i and column i.
                corrList_.Move(firstindex_firstfactor_matrixpos + i, secondindex_firstfactor_matrixpos + i);
            }

        }
        public void swapPositionDown(int firstindex_firstfactor_matrixpos, int first_factor, int secondindex_firstfactor_matrixpos, int second_factor)
        {
            

            //먼저 리스트 사이즈를 구한다.
            int size = Matrix_.Count;

            for (int i = 0; i < first_factor; i++)
            {
                // The source index stays fixed, because each removal pulls the next item of the
                // lower block into that position. It is always reinserted at the last slot of the
                // other block. For [a,b,c,d,e] with first=1, first_factor=2, second=3 and
                // second_factor=2, the target is 4: Move(1,4) gives [a,c,d,e,b], then Move(1,4)
                // gives [a,d,e,b,c].
                Matrix_.Move(firstindex_firstfactor_matrixpos, secondindex_firstfactor_matrixpos + (second_factor - 1));
            }

            for (int i = 0; i < first_factor; i++)
            {
                for (int k = 0; k < size; k++)
                {
                    // As in the upward move, the cells in every row follow the rows, so the matrix
                    // stays symmetric in layout.
                    Matrix_[k].Data_.Move(firstindex_firstfactor_matrixpos, secondindex_firstfactor_matrixpos + (second_factor - 1));
                }
            }

            for (int i = 0; i < first_factor; i++)
            {
                // The names move last so they match the new row and column order.
                corrList_.Move(firstindex_firstfactor_matrixpos, secondindex_firstfactor_matrixpos + (second_factor - 1));
            }

        }

        
        public void addProcessModel(ProcessModel model,string corr_name)
        {
            int size = Matrix_.Count;
            // The first factor gives a 1×1 matrix whose only cell is 1.0, its correlation with
            // itself.
            if (size == 0)
            {
                CorrRow first_row = new CorrRow();
                first_row.Data_.Add(new Corr { First_ = corr_name, Second_ = corr_name, Value_ = 1.0 });
                Matrix_.Add(first_row);

                //Add Corr_List

                CorrList_.Add(corr_name);
            }
            else
            {
                for (int i = 0; i < size; i++)
                {
                    // A new zero column is appended to every existing row. Its row name is taken
                    // from the first row's column names, which match the row order.
                    Matrix_[i].Data_.Add(new Corr { First_ = Matrix_[0].Data_[i].Second_, Second_ = corr_name, Value_ = 0 });
                }

                CorrRow last_row = new CorrRow();
                double val = 0;
                // This runs after the columns were added, so the first row now has size+1 cells.
                // The new row gets 0 against every existing factor and 1 on its own diagonal. For
                // example, adding C to A,B gives the new row C as [0, 0, 1].
                for (int i = 0; i < Matrix_[0].Count_; i++)
                {
                    if (i == Matrix_[0].Count_ - 1)
                        val = 1;
                    last_row.Data_.Add(new Corr { First_ = corr_name, Second_ = Matrix_[0].Data_[i].Second_, Value_ = val });
                }

                Matrix_.Add(last_row);

                //Add Corr_List

                CorrList_.Add(corr_name);
            }
        }

        public void removeProcessModel(ProcessModel model, string corr_name)
        {
            int index = -1;
            // Only a null model stops the removal; apart from that check, the model is not read.
            if (model == null)
                return;

            for (int i = 0; i < Matrix_.Count; i++)
            {
                // Rows are matched by their first cell's row name, exactly and case-sensitively.
                // index keeps the position of the matched row so the same column can be removed
                // below.
                if (Matrix_[i].Data_[0].First_ == corr_name)
                {
                    index = i;
                    Matrix_.RemoveAt(i);
                }
            }

            // An unknown name leaves the matrix and the names unchanged.
            if (index < 0)
                return;

            for (int i = 0; i < Matrix_.Count; i++)
            {
                // Removes the same column from every remaining row, then removes the name, so the
                // square layout stays aligned.
                Matrix_[i].Data_.RemoveAt(index);
            }

            CorrList_.RemoveAt(index);

        }

        public void load_from_json(Newtonsoft.Json.Linq.JObject json)
        {
            // The existing collections are cleared and refilled rather than replaced, so views
            // already bound to them see the change.
            Matrix_.Clear();
            corrList_.Clear();
            foreach(KeyValuePair<string, JToken> pair in json)
            {
                // Each top-level key becomes a factor, in the order the keys appear. The name list
                // keeps the original case, while the cells below use upper case.
                corrList_.Add(pair.Key);
            }
            int factorNum = corrList_.Count;
            for(int i=0;i<factorNum;i++)
            {
                Matrix_.Add(new CorrRow());
                for (int j = 0; j < factorNum; j++)
                {
                    Corr corr = new Corr();
                    Newtonsoft.Json.Linq.JObject corrinner = (JObject)json[corrList_[i]];
                    // The inner value must be a JSON object keyed by factor name. A missing entry,
                    // or a JSON null, casts to a null double?.
                    double? json_value = (double?)corrinner[corrList_[j]];
                    if (json_value != null)
                    {
                        corr.First_ = corrList_[i].ToUpper();
                        corr.Second_ = corrList_[j].ToUpper();
                        corr.Value_ = (double)json_value;
                    }
                    else
                    {
                        corr.First_ = corrList_[i].ToUpper();
                        corr.Second_ = corrList_[j].ToUpper();
                        // Missing entries default to 1 on the diagonal and 0 elsewhere. For
                        // example, for {"A":{"A":1,"B":0.3},"B":{"A":0.3}}, the cell B/B becomes
                        // 1.
                        if (i == j)
                        {
                            corr.Value_ = 1;
                        }
                        else
                        {
                            corr.Value_ = 0;
                        }
                    }
                    Matrix_[i].Data_.Add(corr);
                }
            }
        }
    }
}
