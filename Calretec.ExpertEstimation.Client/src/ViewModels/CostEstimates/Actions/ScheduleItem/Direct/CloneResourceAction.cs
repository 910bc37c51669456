/*
 * Places the resource-cloning behaviour of CloneResourceActionBase on the ribbon of the direct
 * cost schedule view. The class adds no logic of its own. Everything it does when run comes from
 * the base class, and this subclass only fixes where the action appears and which dependencies it
 * receives.
 */
using Autofac;

using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Infrastructure;
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations;
using Calretec.ExpertEstimation.Client.ViewModels.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Client.HelperServices.CostEstimates;


namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Direct
{
  /// <summary>
  /// Shares the CostEstimateResourcesFifth group with EditResourceAction (5), InsertLinesAction (0)
  /// and MultiInsertLinesAction (1) in this folder; this action passes 6.
  /// </summary>
  [RibbonGroup(RibbonGroup.CostEstimateResourcesFifth, 6)]
  [RibbonOwnerViewId(RibbonOwnerView.DirectCostSchedule)]
  public class CloneResourceAction : CloneResourceActionBase
  {
    /// <summary>
    /// All ten dependencies go to the base constructor unchanged and in the same order, so a change
    /// to the CloneResourceActionBase constructor has to be mirrored in this parameter list.
    /// </summary>
    public CloneResourceAction(
      IClientEventBroker clientEventBroker,
      IResourceProvider resourceProvider,
      IModalDialogProvider modalDialogProvider,
      ExpertEstimation.Security.ISecurityProvider securityProvider,
      ICurrentProjectInformationProvider currentProjectInformationProvider,
      CriteriaFactory<ResourceLookUp.ResourceCategoryLookupItemViewModel> criteriaFactory,
      Resources.CloneResourceViewModel.CloneFactory cloneResourceViewModelFactory,
      UpdateCostEstimateLineOperation.Factory updateOperationFactory,
      IProductEditionProvider productEditionProvider,
      ICostEstimateClientHelperService costEstimateClientHelperService)
      : base(clientEventBroker, resourceProvider, modalDialogProvider, securityProvider, currentProjectInformationProvider, criteriaFactory, cloneResourceViewModelFactory, updateOperationFactory, productEditionProvider, costEstimateClientHelperService)
    {
    }
  }
}
