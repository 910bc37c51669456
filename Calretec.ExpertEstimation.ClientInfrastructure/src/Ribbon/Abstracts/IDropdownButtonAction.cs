using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.RibbonModels;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;

/// <summary>   Interface for dropdown button action. </summary>
public interface IDropdownButtonAction : IRibbonAction
{
    /// <summary>   Gets the dynamic child items. </summary>
    /// <value> The dynamic child items. </value>
    BindableCollectionEx<RibbonItem> DynamicChildItems { get; }
}
