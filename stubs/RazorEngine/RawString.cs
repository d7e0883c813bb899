// Stand-in for the outside RazorEngine library: text that a template writes without encoding.
namespace RazorEngine.Text
{
    public interface IEncodedString
    {
        string ToEncodedString();
    }

    public class RawString : IEncodedString
    {
        private readonly string value_;

        public RawString(string value)
        {
            value_ = value;
        }

        public string ToEncodedString()
        {
            return value_ ?? string.Empty;
        }

        public override string ToString()
        {
            return ToEncodedString();
        }
    }
}
