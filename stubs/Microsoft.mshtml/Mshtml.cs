// Stand-in for Microsoft.mshtml: the Internet Explorer document interfaces exist only on Windows.
namespace mshtml
{
    public interface IHTMLElementCollection
    {
        object item(object name, object index);
    }

    public interface IHTMLInputElement
    {
        string value { get; set; }
    }

    public interface DispHTMLDocument
    {
        string url { get; }
        IHTMLElementCollection all { get; }
    }

    public interface HTMLDocument : DispHTMLDocument
    {
    }
}
