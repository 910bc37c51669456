namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;

using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpf.Ribbon;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.ComponentFactories;

/// <summary>
/// Collects backstage menu items from every registered generation strategy and returns them as one
/// list ordered by sort order, and the ribbon items of every item generation strategy as pages
/// (one per tab) of groups, each in sort order.
/// </summary>
public class GlobalRibbonBuilder : IGlobalRibbonBuilder
{
    private readonly IRibbonMenuItemGenerationStrategy[] _itemMenuGenerationStrategies;
    private readonly IRibbonItemGenerationStrategy[] _itemGenerationStrategies;

    public GlobalRibbonBuilder(IRibbonMenuItemGenerationStrategy[] itemMenuGenerationStrategies,
        IRibbonItemGenerationStrategy[] itemGenerationStrategies)
    {
        if (itemMenuGenerationStrategies == null)
        {
            throw new ArgumentNullException(nameof(itemMenuGenerationStrategies));
        }

        _itemMenuGenerationStrategies = itemMenuGenerationStrategies;
        _itemGenerationStrategies = itemGenerationStrategies;
    }

    public IEnumerable<RibbonPage> BuildGlobalRibbonPages()
    {
        // Each location builds its own tab and group instances, so tabs and groups are matched by
        // their sort order and name.
        return _itemGenerationStrategies
            .SelectMany(s => s.GetRibbonItemDefinitions())
            .GroupBy(d => new { d.Group.Tab.SortOrder, d.Group.Tab.Name, d.Group.Tab.KeyTip })
            .OrderBy(t => t.Key.SortOrder)
            .Select(t => RibbonPageFactory.Create(t.Key.Name, t.Key.KeyTip, t
                .GroupBy(d => new { d.Group.SortOrder, d.Group.Name })
                .OrderBy(g => g.Key.SortOrder)
                .Select(g => RibbonPageGroupFactory.Create(g.Key.Name, g.OrderBy(d => d.SortOrder).Select(d => d.Item).ToArray()))
                .ToArray()))
            .ToArray();
    }

    public IEnumerable<BackstageItem> BuildGlobalMenuItems()
    {
        // Only definitions with ShowInMenu set reach the backstage; the rest are dropped before
        // sorting.
        var menuDefinitions = _itemMenuGenerationStrategies
            .SelectMany(s => s.GetRibbonMenuItemDefinitions())
            .Where(s => s.ShowInMenu);

        return CreateMenuItems(menuDefinitions);
    }

    private static IEnumerable<BackstageItem> CreateMenuItems(IEnumerable<RibbonMenuItemDefinition> itemDatas)
    {
        // OrderBy is a stable sort, so items with equal SortOrder keep strategy order. ToArray
        // fixes the result so callers enumerating twice get the same item instances.
        return itemDatas.OrderBy(c => c.SortOrder).Select(c => c.Item).ToArray();
    }
}
