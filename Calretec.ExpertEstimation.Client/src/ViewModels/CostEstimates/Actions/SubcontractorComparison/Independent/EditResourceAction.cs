/*
 * Provides resource editing on the subcontractor cost estimate view. All of the edit flow lives in
 * EditResourceActionBase. This subclass supplies it with resource lookup, the modal dialog and its
 * view model factory, prorata processing, lock management, connected client tracking, the resource
 * command service and current project information.
 */
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.Client.Features.Multiuser;
using Calretec.ExpertEstimation.Client.Features.Prorata;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.SubcontractorComparison.Independent;

/// <summary>
/// In the RecordLine group this item carries 5. That places it between RemoveLinesAction at 3 and
/// ResourceSearchAction at 15.
/// </summary>
[RibbonOwnerViewId(ClientInfrastructure.ViewModels.ViewIdReference.SubcontractorCostEstimateViewModelViewId)]
[RibbonGroup(RibbonGroup.RecordLine, 5)]
public class EditResourceAction : EditResourceActionBase
{
    /// <summary>
    /// Ten services are forwarded in the base constructor's order, and no state is kept here. A new
    /// base dependency has to be added to this parameter list as well.
    /// </summary>
    public EditResourceAction(
        IResourceProvider resourceProvider,
        IModalDialogProvider modalDialogProvider,
        IProrataProcessor prorataProcessor,
        ILockManager lockManager,
        IResourceCommandService resourceCommandService,
        IConnectedClientManager connectedClientManager,
        ISecurityProvider securityProvider,
        ICurrentProjectInformationProvider currentProjectInformationProvider,
        IProductEditionProvider productEditionProvider,
        EditResourceViewModel.Factory editResourceViewModelFactory) :
        base(resourceProvider,
            modalDialogProvider,
            prorataProcessor,
            lockManager,
            resourceCommandService,
            connectedClientManager,
            securityProvider,
            currentProjectInformationProvider,
            productEditionProvider,
            editResourceViewModelFactory)
    {
    }
}
