using System;
using System.Linq;

using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Infrastructure.Clipboard;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.ToDo;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Extensions;

using static Calretec.ExpertEstimation.Client.ViewModels.TodoList.CopyPasteStrategies.PasteToDoListItems;

namespace Calretec.ExpertEstimation.Client.ViewModels.TodoList.CopyPasteStrategies
{
    [PasteStrategy(ClipboardDataFormats.ToDoListItem)]
    public class PasteToDoListItems : PasteStrategy<PasteData<TodoListItemViewModel>>
    {
        private readonly IClientEventBroker _clientEventBroker;
        private readonly IClipboardManager _clipboardManager;
        private readonly TodoListItemViewModel.Factory _todolistitemViewModelFactory;

        public PasteToDoListItems(IClientEventBroker clientEventBroker, IClipboardManager clipboardManager, TodoListItemViewModel.Factory todolistItemFactory)
        {
            _clientEventBroker = clientEventBroker;
            _clipboardManager = clipboardManager;
            _todolistitemViewModelFactory = todolistItemFactory;
        }

        public override void Paste(Guid lockScope, PasteData<TodoListItemViewModel> pasteData)
        {
            var contents = _clipboardManager.GetCurrentClipboardContents();

            var clipboardModel = contents.GetDataOfTypeEx<ToDoListClipboardModel>(pasteData.Format.ToString());

            AddNewToDoItems(lockScope, clipboardModel);
        }

        /// <summary>
        /// Publishes a GetLineItemsClientRequest for the lock scope, then appends to its Items; if
        /// Items is null after publishing, nothing is added.
        /// </summary>
        private void AddNewToDoItems(Guid lockScope, ToDoListClipboardModel newToDoListItems)
        {
            var getItemsRequest = new GetLineItemsClientRequest<TodoListItemViewModel>(lockScope);

            _clientEventBroker.PublishClientRequest(getItemsRequest);

            // Items go at the end in clipboard order, with no check against items already in the
            // list.
            getItemsRequest.Items?.AddRange(newToDoListItems.Items.Select(tdli => _todolistitemViewModelFactory(tdli)));
        }
    }
}
