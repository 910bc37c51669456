/*
 * Declares the cost estimate action for editing a resource as a subclass of EditResourceActionBase
 * with no logic of its own. It gathers ten collaborators and forwards all of them in one base
 * call: resource and project providers, prorata processing, locking, a resource command service,
 * connected client tracking, security, edition and a dialog with its view model factory.
 */
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.Client.Features.Multiuser;
using Calretec.ExpertEstimation.Client.Features.Prorata;
using Calretec.ExpertEstimation.Client.Providers;
using static Calretec.ExpertEstimation.Client.ViewModels.Resources.EditResourceViewModel;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.Quotation
{
    /// <summary>
    /// Index 5 in COST_ESTIMATE_EDIT places this action beside CloneResourceAction, which uses 6 in
    /// the same group.
    /// </summary>
    [RibbonOwnerViewId("648C0FDE-EC65-4F0A-BB40-6907D8C0E194")]
    [RibbonGroup(RibbonGroup.COST_ESTIMATE_EDIT, 5)]
    public class EditResourceAction : EditResourceActionBase
    {
        /// <summary>
        /// The unqualified Factory comes from the using static import of EditResourceViewModel. The
        /// constructor stores nothing itself, so every dependency reaches the base in the order
        /// listed.
        /// </summary>
        public EditResourceAction(IResourceProvider resourceProvider, IModalDialogProvider modalDialogProvider, IProrataProcessor prorataProcessor, 
            ILockManager lockManager, IResourceCommandService resourceCommandService, IConnectedClientManager connectedClientManager, 
            ISecurityProvider securityProvider, ICurrentProjectInformationProvider currentProjectInformationProvider, 
            IProductEditionProvider productEditionProvider, Factory editResourceViewModelFactory) 
            : base(resourceProvider, modalDialogProvider, prorataProcessor, lockManager, resourceCommandService, connectedClientManager, securityProvider, 
                currentProjectInformationProvider, productEditionProvider, editResourceViewModelFactory)
        {
        }
    }
}
