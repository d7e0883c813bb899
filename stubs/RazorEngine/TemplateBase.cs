// Stand-in for the outside RazorEngine library: the base class of the compiled templates, with
// the members the Razor 3 code generator calls.
using System;
using System.IO;
using System.Net;
using RazorEngine.Text;

namespace RazorEngine.Templating
{
    /// <summary>
    /// Unlike RazorEngine's TemplateBase, this stub offers no Raw, Include, Layout, sections or
    /// ViewBag, so a template that uses any of them fails to compile here.
    /// </summary>
    public abstract class TemplateBase
    {
        private TextWriter writer_;

        public dynamic Model { get; set; }

        public abstract void Execute();

        public string Run()
        {
            using (StringWriter writer = new StringWriter())
            {
                writer_ = writer;
                Execute();
                return writer.ToString();
            }
        }

        public void Write(object value)
        {
            WriteTo(writer_, value);
        }

        public void WriteLiteral(string literal)
        {
            WriteLiteralTo(writer_, literal);
        }

        public static void WriteTo(TextWriter writer, object value)
        {
            if (value == null)
                return;
            IEncodedString encoded = value as IEncodedString;
            writer.Write(encoded != null ? encoded.ToEncodedString() : WebUtility.HtmlEncode(value.ToString()));
        }

        public static void WriteLiteralTo(TextWriter writer, string literal)
        {
            if (literal != null)
                writer.Write(literal);
        }

        /// <summary>
        /// attr="literal @value": an attribute whose only value is null or false is left out.
        /// </summary>
        public void WriteAttribute(string name, Tuple<string, int> prefix, Tuple<string, int> suffix, params AttributeValue[] values)
        {
            if (values.Length == 1 && (values[0].Value_ == null || false.Equals(values[0].Value_)))
                return;
            WriteLiteral(prefix.Item1);
            foreach (AttributeValue value in values)
            {
                if (value.Value_ == null)
                    continue;
                WriteLiteral(value.Prefix_);
                if (value.IsLiteral_)
                    WriteLiteral(value.Value_.ToString());
                else
                    Write(value.Value_);
            }
            WriteLiteral(suffix.Item1);
        }
    }

    /// <summary>One part of an attribute value, as the generator emits it (literal or code).</summary>
    public class AttributeValue
    {
        public string Prefix_;
        public object Value_;
        public bool IsLiteral_;

        public static implicit operator AttributeValue(Tuple<Tuple<string, int>, Tuple<object, int>, bool> value)
        {
            return new AttributeValue { Prefix_ = value.Item1.Item1, Value_ = value.Item2.Item1, IsLiteral_ = value.Item3 };
        }

        public static implicit operator AttributeValue(Tuple<Tuple<string, int>, Tuple<string, int>, bool> value)
        {
            return new AttributeValue { Prefix_ = value.Item1.Item1, Value_ = value.Item2.Item1, IsLiteral_ = value.Item3 };
        }
    }
}
