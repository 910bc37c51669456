/*
 * Moves selected items one step up or down in a list ordered by SortOrder, then renumbers every
 * item from 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ViewModels;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Helpers;

public static class SortOrderHelper
{
    /// <summary>
    /// Works from the highest SortOrder down, so a contiguous selected block moves as one. With
    /// orders 1–5 and items 2 and 3 selected, item 3 swaps with 4, then item 2 swaps with the item
    /// now at 3, putting old 4, 2 and 3 at positions 2, 3 and 4. A swap is skipped when the next
    /// item is selected or no item has order+1, so a block at the end stays put.
    /// </summary>
    public static void MoveDown<TSort>(TSort[] selectedItems, IReadOnlyCollection<TSort> allItems)
        where TSort : class, IHaveASortOrder
    {
        foreach (var currentItem in selectedItems.OrderByDescending(item => item.SortOrder))
        {
            var swapItem = allItems.FirstOrDefault(x => x.SortOrder == currentItem.SortOrder + 1);
            if (swapItem != null && !selectedItems.Contains(swapItem))
            {
                (swapItem.SortOrder, currentItem.SortOrder) = (currentItem.SortOrder, swapItem.SortOrder);
            }
        }

        UpdateItemSortOrder(allItems);
    }

    /// <summary>
    /// Mirror of MoveDown, working from the lowest SortOrder and swapping with order−1.
    /// </summary>
    public static void MoveUp<TSort>(TSort[] selectedItems, IReadOnlyCollection<TSort> allItems)
        where TSort : class, IHaveASortOrder
    {
        foreach (var currentItem in selectedItems.OrderBy(item => item.SortOrder))
        {
            var swapItem = allItems.FirstOrDefault(x => x.SortOrder == currentItem.SortOrder - 1);
            if (swapItem != null && !selectedItems.Contains(swapItem))
            {
                (swapItem.SortOrder, currentItem.SortOrder) = (currentItem.SortOrder, swapItem.SortOrder);
            }
        }

        UpdateItemSortOrder(allItems);
    }

    /// <summary>
    /// Reassigns 1, 2, 3 and so on in current order, closing gaps so 2, 5, 9 become 1, 2, 3. This
    /// keeps moves working, since they look for neighbours at exactly ±1. ToArray fixes the order
    /// before any value changes, and OrderBy keeps equal orders in collection order.
    /// </summary>
    private static void UpdateItemSortOrder<TSort>(IReadOnlyCollection<TSort> items)
        where TSort : class, IHaveASortOrder
    {
        var displayOrder = 1;
        foreach (var item in items.OrderBy(item => item.SortOrder).ToArray())
        {
            item.SortOrder = displayOrder;
            displayOrder++;
        }
    }
}
