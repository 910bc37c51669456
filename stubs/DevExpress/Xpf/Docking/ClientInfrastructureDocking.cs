// Stands in for DevExpress.Xpf.Docking's layout items as the client (006, 007) uses them: a dock panel
// holding one view, and a layout group holding its items, or the objects of its ItemsSource with the
// style and content template of the panels made for them. Nothing is made, laid out or drawn.
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace DevExpress.Xpf.Docking
{
    public abstract class BaseLayoutItem : ContentControl
    {
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register(
            nameof(Caption), typeof(object), typeof(BaseLayoutItem));

        public static readonly DependencyProperty ItemWidthProperty = DependencyProperty.Register(
            nameof(ItemWidth), typeof(GridLength), typeof(BaseLayoutItem), new PropertyMetadata(new GridLength(1, GridUnitType.Star)));

        public static readonly DependencyProperty AllowCloseProperty = DependencyProperty.Register(
            nameof(AllowClose), typeof(bool), typeof(BaseLayoutItem), new PropertyMetadata(true));

        public object Caption
        {
            get => GetValue(CaptionProperty);
            set => SetValue(CaptionProperty, value);
        }

        /// <summary>The item's width in a horizontal group.</summary>
        public GridLength ItemWidth
        {
            get => (GridLength)GetValue(ItemWidthProperty);
            set => SetValue(ItemWidthProperty, value);
        }

        /// <summary>Whether the item shows its close button.</summary>
        public bool AllowClose
        {
            get => (bool)GetValue(AllowCloseProperty);
            set => SetValue(AllowCloseProperty, value);
        }

        public bool ShowCaption { get; set; } = true;
    }

    public class LayoutPanel : BaseLayoutItem
    {
    }

    [ContentProperty(nameof(Items))]
    public class LayoutGroup : BaseLayoutItem
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            nameof(ItemsSource), typeof(IEnumerable), typeof(LayoutGroup));

        public Orientation Orientation { get; set; }

        public ObservableCollection<BaseLayoutItem> Items { get; } = new ObservableCollection<BaseLayoutItem>();

        /// <summary>The objects the group makes a panel for.</summary>
        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        /// <summary>The style of the panels made for ItemsSource.</summary>
        public Style ItemStyle { get; set; }

        /// <summary>The template of the content of the panels made for ItemsSource.</summary>
        public DataTemplate ItemContentTemplate { get; set; }
    }
}
