// Stands in for DevExpress.Xpf.Editors.SearchControl (the search box of the desktop client's (006)
// project list): a plain text editor holding the search text a grid filters by.
using System.Windows;

namespace DevExpress.Xpf.Editors
{
    public class SearchControl : TextEdit
    {
        public static readonly DependencyProperty SearchTextProperty = DependencyProperty.Register(
            nameof(SearchText), typeof(string), typeof(SearchControl),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public string SearchText
        {
            get => (string)GetValue(SearchTextProperty);
            set => SetValue(SearchTextProperty, value);
        }

        public string NullText { get; set; }
    }
}
