// Stands in for DevExpress.Xpf.Ribbon (RibbonControl, RibbonStatusBarControl, backstage items) as
// the client infrastructure (007) uses it: plain WPF controls holding their pages and items.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;

namespace DevExpress.Xpf.Ribbon
{
    [System.Windows.Markup.ContentProperty(nameof(Categories))]
    public class RibbonControl : Control
    {
        private readonly List<RibbonControl> _merged = new List<RibbonControl>();

        public ObservableCollection<object> Categories { get; } = new ObservableCollection<object>();

        public static readonly System.Windows.DependencyProperty CategoriesSourceProperty = System.Windows.DependencyProperty.Register(
            nameof(CategoriesSource), typeof(IEnumerable), typeof(RibbonControl));

        /// <summary>
        /// Setting CategoriesSource makes no categories from its items, and CategoryTemplate is
        /// never used, unlike the DevExpress ribbon, which generates a category for each item.
        /// </summary>
        public IEnumerable CategoriesSource
        {
            get => (IEnumerable)GetValue(CategoriesSourceProperty);
            set => SetValue(CategoriesSourceProperty, value);
        }

        /// <summary>
        /// Draws each item of CategoriesSource as a category.
        /// </summary>
        public System.Windows.DataTemplate CategoryTemplate { get; set; }

        /// <summary>
        /// Whether the child ribbon is merged into this one.
        /// </summary>
        public bool IsMergedChild(RibbonControl child) => child != null && _merged.Contains(child);

        /// <summary>
        /// Shows a child ribbon's categories in this one.
        /// </summary>
        public void Merge(RibbonControl child)
        {
            // Merge only records the child, for IsMergedChild and UnMerge to read; unlike the
            // DevExpress ribbon, which shows the child's categories, pages and groups in this one,
            // this stub adds nothing to Categories and draws nothing.
            if (child == null || _merged.Contains(child)) return;
            _merged.Add(child);
        }

        public void UnMerge(RibbonControl child)
        {
            _merged.Remove(child);
        }

        public void UnMerge()
        {
            foreach (var child in _merged.ToArray()) UnMerge(child);
        }
    }

    public class RibbonStatusBarControl : Control
    {
    }

    /// <summary>
    /// An entry of the application (backstage) menu.
    /// </summary>
    public class BackstageItem : ContentControl
    {
    }

    public class BackstageButtonItem : BackstageItem
    {
        public System.Windows.Input.ICommand Command { get; set; }

        public System.Windows.Media.ImageSource Glyph { get; set; }

        public string KeyTip { get; set; }
    }

    public class BackstageTabItem : BackstageItem
    {
        /// <summary>
        /// The pane shown when the tab is selected.
        /// </summary>
        public object ControlPane { get; set; }

        public string KeyTip { get; set; }
    }
}

namespace DevExpress.Xpf.Ribbon
{
    using System.Windows;

    public enum SelectedPageOnCategoryShowing
    {
        FirstPage,
        PrevSelectedPage
    }

    /// <summary>
    /// A page (tab) of the ribbon and its groups.
    /// </summary>
    public class RibbonPage : ContentControl
    {
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register(
            nameof(Caption), typeof(object), typeof(RibbonPage));

        public object Caption
        {
            get => GetValue(CaptionProperty);
            set => SetValue(CaptionProperty, value);
        }

        public static readonly DependencyProperty KeyTipProperty = DependencyProperty.Register(
            nameof(KeyTip), typeof(string), typeof(RibbonPage));

        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register(
            nameof(IsSelected), typeof(bool), typeof(RibbonPage));

        public static readonly DependencyProperty GroupsSourceProperty = DependencyProperty.Register(
            nameof(GroupsSource), typeof(IEnumerable), typeof(RibbonPage));

        public string KeyTip
        {
            get => (string)GetValue(KeyTipProperty);
            set => SetValue(KeyTipProperty, value);
        }

        public bool IsSelected
        {
            get => (bool)GetValue(IsSelectedProperty);
            set => SetValue(IsSelectedProperty, value);
        }

        public ObservableCollection<RibbonPageGroup> Groups { get; } = new ObservableCollection<RibbonPageGroup>();

        /// <summary>
        /// No groups are made from GroupsSource in this stub, unlike DevExpress, which generates
        /// one with GroupTemplate for each item.
        /// </summary>
        public IEnumerable GroupsSource
        {
            get => (IEnumerable)GetValue(GroupsSourceProperty);
            set => SetValue(GroupsSourceProperty, value);
        }

        /// <summary>
        /// Draws each item of GroupsSource as a group.
        /// </summary>
        public DataTemplate GroupTemplate { get; set; }
    }

    /// <summary>
    /// A group of a ribbon page and its items.
    /// </summary>
    public class RibbonPageGroup : ContentControl
    {
        /// <summary>
        /// Shows or collapses the group.
        /// </summary>
        public new bool IsVisible
        {
            get => Visibility == System.Windows.Visibility.Visible;
            set => Visibility = value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
        }

        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register(
            nameof(Caption), typeof(string), typeof(RibbonPageGroup));

        public static readonly DependencyProperty ItemLinksSourceProperty = DependencyProperty.Register(
            nameof(ItemLinksSource), typeof(IEnumerable), typeof(RibbonPageGroup));

        public string Caption
        {
            get => (string)GetValue(CaptionProperty);
            set => SetValue(CaptionProperty, value);
        }

        public string KeyTip { get; set; }

        public ObservableCollection<object> Items { get; } = new ObservableCollection<object>();

        /// <summary>
        /// The group's items, each drawn by the template ItemTemplateSelector picks.
        /// </summary>
        public IEnumerable ItemLinksSource
        {
            get => (IEnumerable)GetValue(ItemLinksSourceProperty);
            set => SetValue(ItemLinksSourceProperty, value);
        }

        public DataTemplateSelector ItemTemplateSelector { get; set; }

        public DevExpress.Xpf.Bars.BarItemLinkCollection ItemLinks { get; } = new DevExpress.Xpf.Bars.BarItemLinkCollection();
    }

    public class RibbonPageCategoryBase : ContentControl
    {
        public static readonly DependencyProperty PagesSourceProperty = DependencyProperty.Register(
            nameof(PagesSource), typeof(IEnumerable), typeof(RibbonPageCategoryBase));

        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register(
            nameof(Caption), typeof(string), typeof(RibbonPageCategoryBase));

        public string Caption
        {
            get => (string)GetValue(CaptionProperty);
            set => SetValue(CaptionProperty, value);
        }

        /// <summary>
        /// Draws each item of PagesSource as a page.
        /// </summary>
        public DataTemplate PageTemplate { get; set; }

        public ObservableCollection<RibbonPage> Pages { get; } = new ObservableCollection<RibbonPage>();

        /// <summary>
        /// No pages are made from PagesSource here, unlike DevExpress, which generates one with
        /// PageTemplate for each item.
        /// </summary>
        public IEnumerable PagesSource
        {
            get => (IEnumerable)GetValue(PagesSourceProperty);
            set => SetValue(PagesSourceProperty, value);
        }
    }

    public class RibbonPageCategory : RibbonPageCategoryBase
    {
        public SelectedPageOnCategoryShowing SelectedPageOnCategoryShowing { get; set; }
    }

    public class RibbonDefaultPageCategory : RibbonPageCategoryBase
    {
    }
}
