/*
 * A ribbon page group that hides itself when none of its items is visible.
 * ListenToItemVisibilityChange attaches one handler to each item's IsVisible and evaluates it
 * once. UnlistenToItemVisibilityChange detaches that handler again, and it should run before the
 * group's links change so the same items are detached.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;

using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Ribbon;

public class RibbonPageGroupEx : RibbonPageGroup
{
    public void ListenToItemVisibilityChange()
    {
        // Every link must be a BarItemLink with a non-null Item, otherwise the cast or the
        // subscription fails.
        foreach (var link in (Collection<BarItemLinkBase>)ItemLinks)
        {
            DependencyPropertyDescriptor.FromProperty(BarItem.IsVisibleProperty, typeof(BarItem)).AddValueChanged(((BarItemLink)link).Item, ItemLinkVisibilityChanged);
        }

        // Evaluates visibility immediately, so the group is correct before any item changes.
        ItemLinkVisibilityChanged(null, EventArgs.Empty);
    }

    public void UnlistenToItemVisibilityChange()
    {
        foreach (var link in (Collection<BarItemLinkBase>)ItemLinks)
        {
            if (((BarItemLink)link).Item != null)
            {
                DependencyPropertyDescriptor.FromProperty(BarItem.IsVisibleProperty, typeof(BarItem)).RemoveValueChanged(((BarItemLink)link).Item, ItemLinkVisibilityChanged);
            }
        }
    }

    private void ItemLinkVisibilityChanged(object source, EventArgs e)
    {
        // The group is visible when at least one item is visible. With no links, All returns true
        // and the group is hidden.
        IsVisible = !ItemLinks.All(i => !((BarItemLink)i).Item.IsVisible);
    }
}
