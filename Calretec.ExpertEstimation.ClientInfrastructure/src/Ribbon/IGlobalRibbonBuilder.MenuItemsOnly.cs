using DevExpress.Xpf.Ribbon;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;

/// <summary>   Interface for global ribbon builder. </summary>
public interface IGlobalRibbonBuilder
{
    /// <summary>   Builds the global menu items. </summary>
    /// <returns>   An enumerator that allows foreach to be used to process the global menu items in this
    /// collection.
    /// </returns>
    IEnumerable<BackstageItem> BuildGlobalMenuItems();
}
