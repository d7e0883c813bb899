/*
 * Builds JavaScript source text as a tree of code pieces, where every piece implements
 * code_generate. The container pieces, JavaScript and JavaScriptCodeBlock, concatenate their
 * children's output in insertion order with no separator. Leaf pieces emit raw text, a line
 * comment, an empty string, or a var statement holding an array of doubles. ProcessModel fills
 * code blocks through add_variable and add_warning and nests blocks inside blocks.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace XenReportBuilder
{

    public abstract class JavaScriptCodePiece : ICodeBuild
    {
        /// <summary>
        /// The text is returned later exactly as given, so the caller must include any newline it
        /// needs.
        /// </summary>
        public static RawStrJavaScriptCodePiece CreateRawContents(string contents)
        {
            RawStrJavaScriptCodePiece raw = new RawStrJavaScriptCodePiece();
            raw.Contents_ = contents;
            return raw;
        }

        public abstract string code_generate();

        public class Var
        {

        }
    }

    public class JavaScript : JavaScriptCodePiece
    {
        public List<JavaScriptCodePiece> CodePieces_ { get; set; }
        /// <summary>
        /// Source text set by LoadJs and written ahead of all pieces; a null value appends nothing.
        /// </summary>
        public string Src_ { get; set; }
        public JavaScript()
        {
            CodePieces_ = new List<JavaScriptCodePiece>();
        }

        public void add_code_piece(JavaScriptCodePiece piece)
        {
            CodePieces_.Add(piece);
        }

        /// <summary>
        /// The loaded source comes first, then the pieces, concatenated with no separator, so
        /// each piece must supply its own trailing newline.
        /// </summary>
        public override string code_generate()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append(Src_);
            foreach(JavaScriptCodePiece piece in CodePieces_)
            {
                stringBuilder.Append(piece.code_generate());
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Clears the pieces and stores the text in Src_, which code_generate writes first.
        /// </summary>
        public void LoadJs(string contents)
        {
            // Clearing means pieces added before LoadJs are dropped, while pieces added after it
            // follow the loaded text.
            CodePieces_.Clear();
            Src_ = contents;
        }
    }

    public class JavaScriptCodeBlock : JavaScriptCodePiece
    {
        public List<JavaScriptCodePiece> CodePieces_ { get; set; }
        public JavaScriptCodeBlock()
        {
            CodePieces_ = new List<JavaScriptCodePiece>();
        }

        /// <summary>
        /// Adds one ArrayVariable per tuple, in enumeration order, through the three-argument
        /// overload.
        /// </summary>
        public void add_variables(IEnumerable<Tuple<string, JavaScriptVariable._Type, object>> tuples)
        {
            foreach (Tuple<string, JavaScriptVariable._Type, object> tuple in tuples)
            {
                add_variable(tuple);
            }
        }

        public void add_variable(Tuple<string, JavaScriptVariable._Type, object> tuple)
        {
            add_variable(tuple.Item1, tuple.Item2, tuple.Item3);
        }

        /// <summary>
        /// Builds an ArrayVariable whose name has parentheses stripped. A List&lt;double&gt; value
        /// is kept as the same list object, so later changes to it show in the output; a double[]
        /// is copied into a new list.
        /// </summary>
        public void add_variable(string name, JavaScriptVariable._Type type, object value)
        {
            ArrayVariable var = new ArrayVariable(name);
            if (value is List<double>)
            {
                var.Values_ = value as List<double>;
            }
            else if(value is double[])
            {
                var.Values_ = new List<double>(value as double[]);
            }
            CodePieces_.Add(var);
        }

        public void add_warning(string message)
        {
            // The warning becomes a "// message" line in the output, so a block whose data is
            // missing emits a comment instead of a variable.
            CodePieces_.Add(new JavaScriptComment(message));
        }

        public override string code_generate()
        {
            StringBuilder stringBuilder = new StringBuilder();
            foreach (JavaScriptCodePiece piece in CodePieces_)
            {
                stringBuilder.Append(piece.code_generate());
            }
            return stringBuilder.ToString();
        }

        public void add_code_piece(JavaScriptCodePiece codePiece)
        {
            CodePieces_.Add(codePiece);
        }
    }

    public class RawStrJavaScriptCodePiece : JavaScriptCodePiece
    {
        public string Contents_ { get; set; }

        public override string code_generate()
        {
            return Contents_;
        }
    }

    public class EmptyJavaScriptCodePiece : JavaScriptCodePiece
    {
        public override string code_generate()
        {
            return "";
        }
    }

    public class JavaScriptComment : JavaScriptCodePiece
    {
        public string Contents_ { get; set; }
        public JavaScriptComment(string contents)
        {
            Contents_ = contents;
        }

        public override string code_generate()
        {
            // Example: "no data" gives "// no data" followed by a newline.
            return "// " + Contents_ + "\n";
        }
    }

    public class JavaScriptFucntion : JavaScriptCodePiece
    {
        public override string code_generate()
        {
            return "";
        }
    }

    public abstract class JavaScriptVariable : JavaScriptCodePiece
    {
        public string Name_ { get; set; }
        protected JavaScriptVariable() { }
        public enum _Type
        {
            Value,
            Array
        }
    }

    public class ArrayVariable : JavaScriptVariable
    {
        public ArrayVariable(string name)
        {
            // Parentheses are removed in the same way as in ProcessModel.NameConvert, so
            // "rate(3m)" becomes "rate3m" and matches the names RenderData derives.
            Name_ = name.Replace("(", "").Replace(")", ""); ;
        }

        public List<double> Values_ { get; set; }
        /// <summary>
        /// The "R" format writes enough digits to read back the same double, so 1/3 is written as
        /// 0.3333333333333333.
        /// </summary>
        public override string code_generate()
        {
            // Doubles are written in the invariant culture, so the decimal separator is always a
            // point. Example: [1.5, 2] gives "var x = [1.5, 2 ];".
            return @"var " + Name_ + @" = [" + string.Join(", ", Values_.Select(v => v.ToString("R", CultureInfo.InvariantCulture))) + " ];\n";
        }
    }
}
