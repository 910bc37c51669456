// Stands in for DevExpress.Xpf.Editors.SearchControl (the search box of the desktop client's (006)
// project list): a control holding the search text (SearchText) a grid filters by.
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Editors
{
    public class SearchControl : Control
    {
        public static readonly DependencyProperty SearchTextProperty = DependencyProperty.Register(nameof(SearchText), typeof(string), typeof(SearchControl));

        public string SearchText
        {
            get => (string)GetValue(SearchTextProperty);
            set => SetValue(SearchTextProperty, value);
        }
    }
}
