/*
 * Adds ribbon placement to the edit-resource behaviour of EditResourceActionBase and declares
 * nothing else. Work that uses the resource, dialog, prorata, locking, multiuser, command,
 * security, project and edition services happens in the base class. This class only supplies the
 * ribbon attributes and passes each dependency straight through.
 */
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.Client.Features.Multiuser;
using Calretec.ExpertEstimation.Client.Features.Prorata;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Overhead
{
    /// <summary>
    /// Shares the Rest_InsertLinesAction group with InsertLinesAction and MultiInsertLinesAction.
    /// Those pass 0 and 1, and this action passes 5. The view id matches every other action in this
    /// namespace.
    /// </summary>
    [RibbonOwnerViewId("4039D694-BB59-4BC0-B4B8-EA3D0B573A8D")]
    [RibbonGroup(RibbonGroup.Rest_InsertLinesAction, 5)]

    public class EditResourceAction : EditResourceActionBase
    {
        /// <summary>
        /// All ten dependencies reach the base constructor unchanged and in the same order, so any
        /// change to the base signature must be mirrored here.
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
            EditResourceViewModel.Factory editResourceViewModelFactory)
            : base(resourceProvider, modalDialogProvider, prorataProcessor, lockManager, resourceCommandService, connectedClientManager, securityProvider, currentProjectInformationProvider, productEditionProvider, editResourceViewModelFactory)
        {
        }
    }
}
