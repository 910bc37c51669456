// Stands in for the members of DevExpress.Xpf.Grid views the client infrastructure (007) uses:
// the search text of a view and scrolling a row into view.
using System.Windows;

namespace DevExpress.Xpf.Grid
{
    public abstract partial class DataViewBase
    {
        public static readonly DependencyProperty SearchStringProperty =
            DependencyProperty.Register(nameof(SearchString), typeof(string), typeof(DataViewBase));

        public string SearchString
        {
            get => (string)GetValue(SearchStringProperty);
            set => SetValue(SearchStringProperty, value);
        }

        public object ScrolledIntoViewRow { get; private set; }

        public void ScrollIntoView(object row)
        {
            ScrolledIntoViewRow = row;
        }
    }
}
