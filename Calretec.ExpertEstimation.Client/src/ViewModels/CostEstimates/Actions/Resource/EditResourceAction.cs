/*
 * Puts resource editing on the shared resource owner view's ribbon, while EditResourceActionBase
 * carries the behaviour. Its ten dependencies go to the base unchanged. They cover resource
 * lookup, modal dialogs, prorata processing, locking, the resource command service,
 * connected-client tracking, security, the current project and the product edition, plus the edit
 * view-model factory.
 */
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.Client.Features.Multiuser;
using Calretec.ExpertEstimation.Client.Features.Prorata;
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.Resource
{
    /// <summary>
    /// Value 5 in ResourcesBasicActions, between AddLineAction at 2 and CloneResourceAction at 6.
    /// </summary>
    [RibbonOwnerViewId("FFD1E012-1700-44B9-9525-F70447C1EDD8")]
    [RibbonGroup(RibbonGroup.ResourcesBasicActions, 5)]
    public class EditResourceAction : EditResourceActionBase
    {
        /// <summary>
        /// Arguments pass in the order received. Every parameter type differs, so a mismatched
        /// order would fail to compile instead of sending a dependency to the wrong place.
        /// </summary>
        public EditResourceAction(IResourceProvider resourceProvider,
            IModalDialogProvider modalDialogProvider,
            IProrataProcessor prorataProcessor,
            ILockManager lockManager,
            IResourceCommandService resourceCommandService,
            IConnectedClientManager connectedClientManager,
            ISecurityProvider securityProvider,
            ICurrentProjectInformationProvider currentProjectInformationProvider,
            IProductEditionProvider productEditionProvider,
            EditResourceViewModel.Factory editResourceViewModelFactory)
            : base(resourceProvider, modalDialogProvider, prorataProcessor, lockManager, resourceCommandService,
            connectedClientManager, securityProvider, currentProjectInformationProvider, productEditionProvider,
            editResourceViewModelFactory)
        {
        }
    }
}
