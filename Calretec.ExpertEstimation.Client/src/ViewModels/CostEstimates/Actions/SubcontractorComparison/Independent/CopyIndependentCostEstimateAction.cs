/*
 * Puts a copy command on the ribbon of the subcontractor cost estimate view by closing
 * CopyActionBase over cost estimate lines and their details clipboard model. The copying itself is
 * done by the base class. This type fixes the generic arguments, the ribbon placement and the
 * privilege, and forwards its services unchanged.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Interfaces;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.SubcontractorComparison.SubcontractorDetails.CostEstimate;


namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.SubcontractorComparison.Independent;

/// <summary>
/// Copying requires CopyIndependentCostEstimatePrivilege. The item sits in the
/// DataSeparatedVertical group with the value 1, the same value PasteAction uses in that group.
/// </summary>
[Privilege(
    typeof(CopyIndependentCostEstimatePrivilege))]
[RibbonOwnerViewId(ClientInfrastructure.ViewModels.ViewIdReference.SubcontractorCostEstimateViewModelViewId)]
[RibbonGroup(
    RibbonGroup.DataSeparatedVertical,
    1)]
public class CopyIndependentCostEstimateAction : CopyActionBase<CostEstimateLineViewModel, CostEstimateDetailsClipboardModel>, IButtonAction, IRibbonAction
{
    /// <summary>
    /// The clipboard context's type arguments must match the base class arguments, or the call to
    /// the base constructor will not compile. PasteAction and PasteCellAction take a clipboard
    /// context of the same generic type.
    /// </summary>
    public CopyIndependentCostEstimateAction(
        IClientEventBroker clientEventBroker,
        IClipboardContext<CostEstimateLineViewModel, CostEstimateDetailsClipboardModel> clipboardContext,
        ISecurityProvider securityProvider,
        IProductEditionProvider productEditionProvider)
        : base(
            clientEventBroker,
            clipboardContext,
            securityProvider,
            productEditionProvider)
    {
    }
}
