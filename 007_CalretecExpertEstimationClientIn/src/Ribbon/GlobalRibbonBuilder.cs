namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;

using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpf.Ribbon;

/// <summary>
/// Collects backstage menu items from every registered generation strategy and returns them as one
/// list ordered by sort order.
/// </summary>
public class GlobalRibbonBuilder : IGlobalRibbonBuilder
{
    private readonly IRibbonMenuItemGenerationStrategy[] _itemMenuGenerationStrategies;

    public GlobalRibbonBuilder(IRibbonMenuItemGenerationStrategy[] itemMenuGenerationStrategies)
    {
        if (itemMenuGenerationStrategies == null)
        {
            throw new ArgumentNullException(nameof(itemMenuGenerationStrategies));
        }

        _itemMenuGenerationStrategies = itemMenuGenerationStrategies;
    }

    public IEnumerable<BackstageItem> BuildGlobalMenuItems()
    {
        // Only definitions with ShowInMenu set reach the backstage; the rest are dropped before
        // sorting.
        var menuDefintions = _itemMenuGenerationStrategies
            .SelectMany(s => s.GetRibbonMenuItemDefinitions())
            .Where(s => s.ShowInMenu);

        var globalMenuItems = CreateMenuItems(menuDefintions); 
        return globalMenuItems;
    }

    private static IEnumerable<BackstageItem> CreateMenuItems(IEnumerable<RibbonMenuItemDefinition> itemDatas)
    {
        // OrderBy is a stable sort, so items with equal SortOrder keep strategy order. ToArray
        // fixes the result so callers enumerating twice get the same item instances.
        return itemDatas.OrderBy(c => c.SortOrder).Select(c => c.Item).ToArray();
    }
}
