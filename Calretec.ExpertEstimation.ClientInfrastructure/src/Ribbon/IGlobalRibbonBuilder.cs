namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;

using System.Collections.Generic;
using DevExpress.Xpf.Ribbon;

/// <summary>
/// Supplies the sorted backstage items that appear in every context.
/// </summary>
public interface IGlobalRibbonBuilder
{
    /// <summary>
    /// Builds the global menu items.
    /// </summary>
    /// <returns></returns>
    IEnumerable<BackstageItem> BuildGlobalMenuItems();

    /// <summary>
    /// Builds the ribbon pages (tabs) of the items every item generation strategy supplies.
    /// </summary>
    IEnumerable<RibbonPage> BuildGlobalRibbonPages();
}
