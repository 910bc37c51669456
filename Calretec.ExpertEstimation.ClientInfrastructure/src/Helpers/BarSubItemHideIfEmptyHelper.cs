/*
 * Hides a DevExpress BarSubItem whenever none of its child items is visible, driven by the
 * ItemsCount attached property. Each change of ItemsCount walks the sub item's links, stores the
 * sub item in each child item's Tag and subscribes to that item's IsVisible changes. Links not yet
 * loaded are handled once their Loaded event fires. The scan and every later IsVisible change call
 * CheckItemsAndSetIsVisible, which sets the sub item's own IsVisible.
 */
using System;
using System.ComponentModel;
using System.Windows;
using DevExpress.Xpf.Bars;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Helpers;

/// <summary>
///     Helper class to enable BarSubItem hide when empty for use as XAML attached property.
/// </summary>
public static class BarSubItemHideIfEmptyHelper
{
    /// <summary>
    /// Defaults to -1. Binding it to the item count re-runs the scan on each change, since the
    /// callback fires only when the value actually differs.
    /// </summary>
    public static readonly DependencyProperty ItemsCountProperty;

    public static readonly DependencyProperty IsVisibleProperty;

    /// <summary>
    /// Watches BarItem.IsVisible on child items so the sub item can be re-checked.
    /// </summary>
    private static readonly DependencyPropertyDescriptor IsVisiblePropertyDescriptor;

    static BarSubItemHideIfEmptyHelper()
    {
        ItemsCountProperty =
            DependencyProperty.RegisterAttached("ItemsCount", typeof(int), typeof(BarSubItemHideIfEmptyHelper),
                new UIPropertyMetadata(-1, (d, e) =>
                {
                    if (d is not BarSubItem subItem)
                    {
                        return;
                    }
                    foreach (var link in subItem.ItemLinks)
                    {
                        // Handlers are removed before being added, so repeated ItemsCount changes
                        // do not stack duplicate subscriptions.
                        link.Loaded -= OnLinkLoaded;
                        if (!link.IsLoaded)
                        {
                            // The link's Tag carries the sub item until Loaded, when OnLinkLoaded
                            // moves it onto the item's Tag.
                            link.Tag = subItem;
                            link.Loaded += OnLinkLoaded;
                        }
                        else
                        {
                            // Each child item's Tag becomes the back-reference to its owning sub
                            // item. An item linked under two sub items points to whichever was set
                            // last.
                            link.Item.Tag = subItem;

                            CheckItemsAndSetIsVisible(subItem);

                            IsVisiblePropertyDescriptor.RemoveValueChanged(link.Item, OnIsVisiblePropertyChanged);
                            IsVisiblePropertyDescriptor.AddValueChanged(link.Item, OnIsVisiblePropertyChanged);
                        }
                    }

                    // With no links the loop does nothing, so this call hides the sub item.
                    if (subItem.ItemLinks.Count == 0)
                    {
                        CheckItemsAndSetIsVisible(subItem);
                    }
                }));
        IsVisibleProperty = DependencyProperty.RegisterAttached("IsVisible", typeof(bool), typeof(BarSubItemHideIfEmptyHelper), new UIPropertyMetadata(true));

        IsVisiblePropertyDescriptor = DependencyPropertyDescriptor.FromProperty(BarItem.IsVisibleProperty, typeof(BarItem));
    }

    private static void OnLinkLoaded(object sender, RoutedEventArgs e)
    {
        var link = sender as BarItemLink;
        var subItem = link.Tag as BarSubItem;
        link.Item.Tag = subItem;

        CheckItemsAndSetIsVisible(subItem);

        IsVisiblePropertyDescriptor.RemoveValueChanged(link.Item, OnIsVisiblePropertyChanged);
        IsVisiblePropertyDescriptor.AddValueChanged(link.Item, OnIsVisiblePropertyChanged);
    }

    public static int GetItemsCount(DependencyObject obj)
    {
        return (int)obj.GetValue(ItemsCountProperty);
    }

    public static void SetItemsCount(DependencyObject obj, int value)
    {
        obj.SetValue(ItemsCountProperty, value);
    }

    public static bool GetIsVisible(DependencyObject obj)
    {
        return (bool)obj.GetValue(IsVisibleProperty);
    }

    public static void SetIsVisible(DependencyObject obj, bool value)
    {
        obj.SetValue(IsVisibleProperty, value);
    }

    public static void OnIsVisiblePropertyChanged(object obj, EventArgs e)
    {
        CheckItemsAndSetIsVisible(GetSubItem((BarItem)obj));
    }

    public static BarSubItem GetSubItem(BarItem item)
    {
        return (BarSubItem)item.Tag;
    }

    /// <summary>
    /// Visible when at least one link has a non-null, visible item. Hiding a nested BarSubItem
    /// changes its IsVisible, so a parent tracked the same way re-checks as well.
    /// </summary>
    public static void CheckItemsAndSetIsVisible(BarSubItem item)
    {
        var value = false;
        foreach (var itemLink in item.ItemLinks)
        {
            if (itemLink.Item != null && itemLink.Item.IsVisible)
            {
                value = true;
            }
        }

        item.IsVisible = value;
    }
}
