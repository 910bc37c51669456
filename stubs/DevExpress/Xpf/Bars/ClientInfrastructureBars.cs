// Stands in for DevExpress.Xpf.Bars items as the client infrastructure (007) builds its ribbon
// from them: plain WPF buttons carrying their caption, glyphs, hint and command; sub items hold
// their links; check items their checked state.
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DevExpress.Xpf.Bars
{
    public enum GlyphSize
    {
        Default,
        Small,
        Large
    }

    public enum RibbonItemStyles
    {
        Default,
        Large,
        SmallWithText,
        SmallWithoutText,
        All
    }

    public enum PopupMenuItemsDisplayMode
    {
        Default,
        List,
        Gallery,
        Multiple
    }

    /// <summary>
    /// An item of a bar, menu or ribbon group.
    /// </summary>
    public class BarItem : Button
    {
        public static readonly DependencyProperty IsVisibleProperty = DependencyProperty.Register(
            nameof(IsVisible), typeof(bool), typeof(BarItem), new PropertyMetadata(true,
                (d, e) => ((BarItem)d).Visibility = (bool)e.NewValue ? Visibility.Visible : Visibility.Collapsed));

        public new bool IsVisible
        {
            get => (bool)GetValue(IsVisibleProperty);
            set => SetValue(IsVisibleProperty, value);
        }

        public GlyphSize GlyphSize { get; set; }

        public ImageSource Glyph { get; set; }

        public ImageSource LargeGlyph { get; set; }

        public static readonly DependencyProperty HintProperty = DependencyProperty.Register(
            nameof(Hint), typeof(object), typeof(BarItem));

        public static readonly DependencyProperty KeyTipProperty = DependencyProperty.Register(
            nameof(KeyTip), typeof(string), typeof(BarItem));

        public static readonly DependencyProperty DescriptionProperty = DependencyProperty.Register(
            nameof(Description), typeof(object), typeof(BarItem));

        public object Hint
        {
            get => GetValue(HintProperty);
            set => SetValue(HintProperty, value);
        }

        public RibbonItemStyles RibbonStyle { get; set; }

        public string KeyTip
        {
            get => (string)GetValue(KeyTipProperty);
            set => SetValue(KeyTipProperty, value);
        }

        /// <summary>
        /// A line shown under the caption.
        /// </summary>
        public object Description
        {
            get => GetValue(DescriptionProperty);
            set => SetValue(DescriptionProperty, value);
        }
    }

    /// <summary>
    /// A place where an item is shown (a group, a menu); the item can be shown in several.
    /// </summary>
    public class BarItemLinkBase : FrameworkContentElement
    {
        /// <summary>
        /// The item the link shows.
        /// </summary>
        public BarItem Item { get; set; }
    }

    public partial class BarItemLink : BarItemLinkBase
    {
        public BarItemLink()
        {
        }

        public BarItemLink(BarItem item)
        {
            Item = item;
        }
    }

    public class BarItemLinkCollection : System.Collections.ObjectModel.ObservableCollection<BarItemLinkBase>
    {
    }

    public class BarCheckItem : BarItem
    {
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register(
            nameof(IsChecked), typeof(bool?), typeof(BarCheckItem), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public bool? IsChecked
        {
            get => (bool?)GetValue(IsCheckedProperty);
            set => SetValue(IsCheckedProperty, value);
        }

        protected override void OnClick()
        {
            IsChecked = !(IsChecked ?? false);
            base.OnClick();
        }
    }

    /// <summary>
    /// The content shown in an item's drop-down.
    /// </summary>
    public class PopupControlContainer : ContentControl
    {
    }

    public class BarSplitCheckItem : BarCheckItem
    {
        public object PopupControl { get; set; }
    }

    public class BarSubItem : BarItem
    {
        public static readonly DependencyProperty ItemLinksSourceProperty = DependencyProperty.Register(
            nameof(ItemLinksSource), typeof(IEnumerable), typeof(BarSubItem));

        public IEnumerable ItemLinksSource
        {
            get => (IEnumerable)GetValue(ItemLinksSourceProperty);
            set => SetValue(ItemLinksSourceProperty, value);
        }

        public DataTemplate ItemTemplate { get; set; }

        // A dependency property, so the ribbon templates can set it from a DynamicResource.
        public static readonly DependencyProperty ItemTemplateSelectorProperty = DependencyProperty.Register(
            nameof(ItemTemplateSelector), typeof(DataTemplateSelector), typeof(BarSubItem));

        public DataTemplateSelector ItemTemplateSelector
        {
            get => (DataTemplateSelector)GetValue(ItemTemplateSelectorProperty);
            set => SetValue(ItemTemplateSelectorProperty, value);
        }

        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();

        /// <summary>
        /// The items shown in the sub menu.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<BarItem> Items { get; } = new System.Collections.ObjectModel.ObservableCollection<BarItem>();

        public PopupMenuItemsDisplayMode PopupMenuItemsDisplayMode { get; set; }
    }

    public class BarEditItem : BarItem
    {
        public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register(
            nameof(EditValue), typeof(object), typeof(BarEditItem),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((BarEditItem)d).OnEditValueChanged(e.OldValue, e.NewValue)));

        public event RoutedEventHandler EditValueChanged;

        protected virtual void OnEditValueChanged(object oldValue, object newValue)
        {
            EditValueChanged?.Invoke(this, new RoutedEventArgs());
        }

        public object EditValue
        {
            get => GetValue(EditValueProperty);
            set => SetValue(EditValueProperty, value);
        }

        public DevExpress.Xpf.Editors.Settings.BaseEditSettings EditSettings { get; set; }

        public double EditWidth { get; set; }
    }
}

namespace DevExpress.Xpf.Bars
{
    /// <summary>
    /// A button whose click runs its command and whose arrow opens its popup.
    /// </summary>
    public class BarSplitButtonItem : BarButtonItem
    {
        public object PopupControl { get; set; }
    }

    /// <summary>
    /// A separator between items.
    /// </summary>
    public class BarItemSeparator : BarItem
    {
    }

    /// <summary>
    /// Holds items from a source in another item (a drop-down) or a menu, each drawn by the template
    /// ItemTemplateSelector picks.
    /// </summary>
    public class BarLinkContainerItem : BarItem
    {
        public static readonly DependencyProperty ItemLinksSourceProperty = DependencyProperty.Register(
            nameof(ItemLinksSource), typeof(IEnumerable), typeof(BarLinkContainerItem));

        public IEnumerable ItemLinksSource
        {
            get => (IEnumerable)GetValue(ItemLinksSourceProperty);
            set => SetValue(ItemLinksSourceProperty, value);
        }

        // A dependency property, so the ribbon templates can set it from a DynamicResource.
        public static readonly DependencyProperty ItemTemplateSelectorProperty = DependencyProperty.Register(
            nameof(ItemTemplateSelector), typeof(DataTemplateSelector), typeof(BarLinkContainerItem));

        public DataTemplateSelector ItemTemplateSelector
        {
            get => (DataTemplateSelector)GetValue(ItemTemplateSelectorProperty);
            set => SetValue(ItemTemplateSelectorProperty, value);
        }
    }

    /// <summary>
    /// A menu dropped down from an item.
    /// </summary>
    public class PopupMenu : ContentControl
    {
        public static readonly DependencyProperty ItemLinksSourceProperty = DependencyProperty.Register(
            nameof(ItemLinksSource), typeof(IEnumerable), typeof(PopupMenu));

        public IEnumerable ItemLinksSource
        {
            get => (IEnumerable)GetValue(ItemLinksSourceProperty);
            set => SetValue(ItemLinksSourceProperty, value);
        }

        // A dependency property, so the ribbon templates can set it from a DynamicResource.
        public static readonly DependencyProperty ItemTemplateSelectorProperty = DependencyProperty.Register(
            nameof(ItemTemplateSelector), typeof(DataTemplateSelector), typeof(PopupMenu));

        public DataTemplateSelector ItemTemplateSelector
        {
            get => (DataTemplateSelector)GetValue(ItemTemplateSelectorProperty);
            set => SetValue(ItemTemplateSelectorProperty, value);
        }
    }

    public partial class BarButtonItem
    {
        /// <summary>
        /// Whether the item's hint is shown as a screen tip on hover.
        /// </summary>
        public bool ShowScreenTip { get; set; } = true;
    }
}
