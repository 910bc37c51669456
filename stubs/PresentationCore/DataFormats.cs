// Stands in for WPF's System.Windows.DataFormats (absent under Mono): the names of the text formats
// the client's grids put on the clipboard.
namespace System.Windows
{
    public static class DataFormats
    {
        public static readonly string Text = "Text";

        public static readonly string UnicodeText = "UnicodeText";
    }
}
