/*
 * Lists the code sets the code provider returns, sorted by name, as CodeSetItemViewModel rows that
 * each get Save as their save callback. PopulateData rebuilds all rows from the provider. It runs
 * again whenever a code set updated message or a code sets added or removed message arrives, so
 * rows are replaced rather than edited in place. Save picks the code set command service call that
 * matches the edited property and sends a one-entry request for the row's id. It returns true only
 * when the server accepts; otherwise it shows the errors in a message box titled with the screen's
 * name.
 */
using System;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Codes;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.CodeSets.Command;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.CodeSet;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Shared;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeSets
{
    /// <summary>
    /// The code sets of the open project, read from the code provider and read again when a code
    /// set changes. A name, description or reference edited in the grid is saved through the code
    /// set command service; a refused save keeps the old value and shows the server's reason.
    /// </summary>
    [RibbonActivateView(typeof(RibbonLocations.HomeTab.CodingGroup), "Code Sets", 10, "CS", "Open the code sets of the project.")]
    [ViewId("BA8DF0E0-CD1E-4A67-AC72-69BE734F94AD")]
    public class CodeSetsViewModel : ViewModel, IHandle<CodeSetUpdatedClientMessage>, IHandle<CodeSetsAddedOrRemovedClientMessage>
    {
        private readonly ICodeProvider _codeProvider;
        private readonly ICodeSetCommandService _codeSetCommandService;
        private readonly IModalDialogProvider _modalDialogProvider;

        public CodeSetsViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            ICodeProvider codeProvider, ICodeSetCommandService codeSetCommandService, IModalDialogProvider modalDialogProvider)
            : base(clientEventBroker, securityProvider)
        {
            _codeProvider = codeProvider;
            _codeSetCommandService = codeSetCommandService;
            _modalDialogProvider = modalDialogProvider;
            DisplayName = "Code Sets";
            Items = new BindableCollectionEx<CodeSetItemViewModel>();
        }

        public BindableCollectionEx<CodeSetItemViewModel> Items { get; }

        public override void PopulateData()
        {
            // ToArray builds every row before the whole set is handed to ReplaceWith.
            Items.ReplaceWith(_codeProvider.GetAllCodeSets()
                .OrderBy(codeSet => codeSet.Name)
                .Select(codeSet => new CodeSetItemViewModel(codeSet, Save))
                .ToArray());
            // IsReady is set only after the rows are in place.
            IsReady = true;
        }

        public void Handle(CodeSetUpdatedClientMessage message)
        {
            PopulateData();
        }

        public void Handle(CodeSetsAddedOrRemovedClientMessage message)
        {
            PopulateData();
        }

        private bool Save(CodeSetItemViewModel item, string propertyName, string value)
        {
            // A read-only screen refuses every edit without calling the server. Returning false
            // keeps the row's model value unchanged.
            if (IsReadOnly)
            {
                return false;
            }

            ResponseBase response;
            switch (propertyName)
            {
                case nameof(CodeSetItemViewModel.Name):
                    // Each request holds a single DTO for the edited row, added through the
                    // collection initializer to the request's list.
                    response = _codeSetCommandService.UpdateName(new UpdateCodeSetNameRequest
                    {
                        UpdateNameRequests = { new UpdateCodeSetNameRequestDto(item.Id, value) }
                    });
                    break;
                case nameof(CodeSetItemViewModel.Description):
                    response = _codeSetCommandService.UpdateDescription(new UpdateCodeSetDescriptionRequest
                    {
                        UpdateDescriptionRequests = { new UpdateCodeSetDescriptionRequestDto(item.Id, value) }
                    });
                    break;
                case nameof(CodeSetItemViewModel.Reference):
                    response = _codeSetCommandService.UpdateReference(new UpdateCodeSetReferenceRequest
                    {
                        UpdateReferenceRequests = { new UpdateCodeSetReferenceRequestDto(item.Id, value) }
                    });
                    break;
                // Only Name, Description and Reference are saved; any other property name is
                // refused without a server call.
                default:
                    return false;
            }

            // On success the row applies the new value to its model; the code set changed message
            // that may follow then rebuilds the rows through PopulateData.
            if (response.Success)
            {
                return true;
            }

            // Each error message goes on its own line, joined with the environment's newline.
            _modalDialogProvider.ShowMessageBox(string.Join(Environment.NewLine, response.ErrorMessages.Select(m => m.ErrorMessage)), DisplayName);
            return false;
        }
    }
}
