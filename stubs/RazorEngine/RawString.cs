// Stand-in for the outside RazorEngine library: text that a template writes without encoding.
namespace RazorEngine.Text
{
    public interface IEncodedString
    {
        string ToEncodedString();
    }
}
