namespace Calretec.ExpertEstimation.Client.ViewModels.TodoList.Actions
{
    using System.Windows.Input;
    using ClientInfrastructure.EventsBroker;
    using Calretec.ExpertEstimation.Client.Properties;
    using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
    using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
    using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
    using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
    using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
    using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
    using Calretec.ExpertEstimation.Security;
    using Calretec.ExpertEstimation.Exceptions;
    using Calretec.ExpertEstimation.WebServices.Contracts;
    using Calretec.ExpertEstimation.Dtos.TodoList;
    using Calretec.ExpertEstimation.Dtos.TodoList.Query;
    using ClientInfrastructure.Content;
    using ClientInfrastructure.Shortcuts;

    [RibbonOwnerViewId("F553A5DE-E330-4D9C-A56A-9F9D6BD6DA52")]
    [RibbonGroup(RibbonGroup.Edit, 2)]
    [RibbonGlyph("Save", IconSize.Small)]
    [RibbonCaption("Save")]
    [RibbonToolTip("Save changes.")]
    [RibbonKeyTip("SA")]
    [Shortcut(ModifierKeys.Control, Key.S)]
    public class SaveAction : SaveEditActionBase
    {
        private readonly ITodoListCommandService _todoListCommandService;

        public SaveAction(
            IClientEventBroker clientEventBroker,
            ITodoListCommandService todoListCommandService,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
            _todoListCommandService = todoListCommandService;
        }

        public override bool DoSave()
        {
            // Committing first makes both the validity check and the collected data include a cell
            // that is still being edited.
            ClientEventBroker.PublishClientRequest(new CommitGridEditClientRequest(LockScope));

            var canSaveRequest = new CanSaveClientRequest(LockScope);
            ClientEventBroker.PublishClientRequest(canSaveRequest);

            // Invalid data stops the save before anything is collected or sent.
            if (!canSaveRequest.CanSave)
            {
                Alert.OfError("Save", Resources.UnableSaveInvalidDataAlert);
                return false;
            }

            var request = new DataToSaveClientRequest<TodoListDto>(LockScope);
            ClientEventBroker.PublishClientRequest(request);

            // Only the service call is inside the try block, so failures in the earlier broker
            // requests are not caught here.
            try
            {
                var returnValue = new UpdateToDoListItemsRequest
                {
                    ToDoList = request.Data
                };

                _todoListCommandService.UpdateTodoListItems(returnValue);

                return true;
            }
            catch (ExpertEstimationException exception)
            {
                // Uses the inner exception's message when there is one, otherwise the exception's
                // own message. Only ExpertEstimationException is caught; other exception types
                // propagate out of DoSave.
                Alert.OfError("Error", (exception.InnerException ?? exception).Message);
                return false;
            }
        }
    }
}
