/*
 * Puts EditResourceActionBase on the ribbon of the direct cost schedule view. The base class is
 * handed a lock manager, a connected-client manager, a prorata processor and a resource command
 * service. Any use of them happens there, not in this class, which only adds ribbon placement and
 * constructor wiring.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.Client.Features.Multiuser;
using Calretec.ExpertEstimation.Client.Features.Prorata;
using Calretec.ExpertEstimation.Client.Infrastructure;
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Direct
{
  /// <summary>
  /// Uses group CostEstimateResourcesFifth with 5, beside CloneResourceAction, which passes 6.
  /// </summary>
  [RibbonGroup(RibbonGroup.CostEstimateResourcesFifth, 5)]
  [RibbonOwnerViewId(RibbonOwnerView.DirectCostSchedule)]
  public class EditResourceAction : EditResourceActionBase
  {
    /// <summary>
    /// Takes ten dependencies and passes each to the base constructor unchanged and in the same
    /// order, so a change to the EditResourceActionBase signature has to be mirrored here.
    /// </summary>
    public EditResourceAction(
        IResourceProvider resourceProvider,
        IModalDialogProvider modalDialogProvider,
        IProrataProcessor prorataProcessor,
        ILockManager lockManager,
        IResourceCommandService resourceCommandService,
        IConnectedClientManager connectedClientManager,
        ExpertEstimation.Security.ISecurityProvider securityProvider,
        ICurrentProjectInformationProvider currentProjectInformationProvider,
        IProductEditionProvider productEditionProvider,
        EditResourceViewModel.Factory editResourceViewModelFactory
    ) : base(resourceProvider, modalDialogProvider, prorataProcessor, lockManager, resourceCommandService, connectedClientManager, securityProvider, currentProjectInformationProvider, productEditionProvider, editResourceViewModelFactory)
    {
    }
  }
}
