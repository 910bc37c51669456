// Stands in for DevExpress.Xpf.Ribbon (RibbonControl, RibbonStatusBarControl, backstage items) as
// the client infrastructure (007) uses it: plain WPF controls holding their pages and items.
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace DevExpress.Xpf.Ribbon
{
    public class RibbonControl : Control
    {
        public ObservableCollection<object> Categories { get; } = new ObservableCollection<object>();
    }

    public class RibbonStatusBarControl : Control
    {
        public ObservableCollection<object> LeftItems { get; } = new ObservableCollection<object>();

        public ObservableCollection<object> RightItems { get; } = new ObservableCollection<object>();
    }

    /// <summary>
    /// An entry of the application (backstage) menu.
    /// </summary>
    public class BackstageItem : ContentControl
    {
    }

    public class BackstageButtonItem : BackstageItem
    {
    }

    public class BackstageTabItem : BackstageItem
    {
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

        public string KeyTip { get; set; }

        public bool IsSelected { get; set; }

        public ObservableCollection<RibbonPageGroup> Groups { get; } = new ObservableCollection<RibbonPageGroup>();
    }

    /// <summary>
    /// A group of a ribbon page and its items.
    /// </summary>
    public class RibbonPageGroup : ContentControl
    {
        public string Caption { get; set; }

        public string KeyTip { get; set; }

        public bool ShowCaptionButton { get; set; }

        public ObservableCollection<object> Items { get; } = new ObservableCollection<object>();
    }

    public class RibbonPageCategoryBase : ContentControl
    {
        public string Caption { get; set; }

        public ObservableCollection<RibbonPage> Pages { get; } = new ObservableCollection<RibbonPage>();
    }

    public class RibbonPageCategory : RibbonPageCategoryBase
    {
        public SelectedPageOnCategoryShowing SelectedPageOnCategoryShowing { get; set; }
    }

    public class RibbonDefaultPageCategory : RibbonPageCategoryBase
    {
    }
}
