using System;
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.ToDo;
using Calretec.ExpertEstimation.Client.Properties;
using Calretec.ExpertEstimation.Client.ViewModels.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Extensions;

using static Calretec.ExpertEstimation.Client.ViewModels.CopyPaste.MulticolumnPasteModel;
using static Calretec.ExpertEstimation.Client.ViewModels.TodoList.CopyPasteStrategies.PasteMultipleColumnMultipleRow;

namespace Calretec.ExpertEstimation.Client.ViewModels.TodoList.CopyPasteStrategies
{
    using Resources = Calretec.ExpertEstimation.Client.Properties.Resources;
    /// <summary>
    /// Marks this strategy with the MultipleColumnMultipleRow clipboard format.
    /// </summary>
    [PasteStrategy(ClipboardDataFormats.MultipleColumnMultipleRow)]
    public class PasteMultipleColumnMultipleRow : PasteStrategy<PasteData<TodoListItemViewModel>>
    {
        private readonly IClientEventBroker _clientEventBroker;
        private readonly IModalDialogProvider _modalDialogProvider;
        /// <summary>
        /// Invoked once per paste to get a fresh MulticolumnPasteModel, which the dialog fills with
        /// the user's column assignments.
        /// </summary>
        private readonly MulticolumnPasteModel.Factory _multicolumnPasteModel;
        private readonly TodoListItemViewModel.Factory _todolistitemViewModelFactory;
        private readonly ICurrentProjectInformationProvider _currentProjectInformationProvider;

        public PasteMultipleColumnMultipleRow(IClientEventBroker clientEventBroker, IModalDialogProvider modalDialogProvider, MulticolumnPasteModel.Factory multicolumnPasteModel,
            TodoListItemViewModel.Factory todolistitemViewModelFactory, ICurrentProjectInformationProvider currentProjectInformationProvider)
        {
            _clientEventBroker = clientEventBroker;
            _modalDialogProvider = modalDialogProvider;
            _multicolumnPasteModel = multicolumnPasteModel;
            _todolistitemViewModelFactory = todolistitemViewModelFactory;
            _currentProjectInformationProvider = currentProjectInformationProvider;
        }

        public override void Paste(Guid lockScope, PasteData<TodoListItemViewModel> pasteData)
        {
            var parsedCsvData = CsvParsing.ParseCsv(pasteData.ClipboardText, pasteData.Format);

            // Throwing rather than returning sends malformed data, such as rows that do not share
            // one cell count, back to the caller as an error before any dialog is shown.
            if (!parsedCsvData.HasRowsWithConsistentMultipleCellCount)
            {
                throw new InvalidOperationException("Clipboard data does not match paste definition.");
            }

            var model = _multicolumnPasteModel();

            // Set only by the callback passed to RefreshData, which the lambda captures, so it
            // records whether the dialog's continue path actually ran.
            var continueWithPaste = false;

            var modalResult = _modalDialogProvider.ShowModal<PasteDataColumnAssignmentViewModel>(v =>
                                                                                                 {
                                                                                                     v.RefreshData(model,
                                                                                                                   typeof(ToDoListFields),
                                                                                                                   parsedCsvData.ParsedCellsByRow,
                                                                                                                   typeof(ToDoListItemClipboardModel),
                                                                                                                   Resources.ToDoList,
                                                                                                                   () => { continueWithPaste = true; });
                                                                                                 });

            // A null or false result means the dialog was dismissed, so nothing is pasted and no
            // error is raised.
            if (modalResult is null or false)
            {
                return;
            }

            // A true dialog result alone proves neither that the assignment passed validation nor
            // that the continue callback ran, so both are checked.
            if (!model.IsValid || !continueWithPaste)
            {
                return;
            }

            // With no mapped columns the builder would yield nothing, so returning here also skips
            // the item-list request.
            if (model.Columns.Count == 0)
            {
                return;
            }


            // BuildFrom is lazy, and ToList runs it fully here, so a mapping or conversion
            // exception surfaces before any item is added to the list.
            var builder = new ToDoListItemClipboardModelBuilder();

            var clipboardModel = new ToDoListClipboardModel()
                                 {
                                     Items = builder.BuildFrom(model).ToList()
                                 };

            AddNewToDoItems(lockScope, clipboardModel);
        }

        /// <summary>
        /// Publishes a GetLineItemsClientRequest for the lock scope and appends to the Items a
        /// handler placed on it. If Items is still null after publishing, the null-conditional call
        /// adds nothing. New view models keep clipboard order.
        /// </summary>
        private void AddNewToDoItems(Guid lockScope, ToDoListClipboardModel newToDoListItems)
        {
            var getItemsRequest = new GetLineItemsClientRequest<TodoListItemViewModel>(lockScope);

            _clientEventBroker.PublishClientRequest(getItemsRequest);

            getItemsRequest.Items?.AddRange(newToDoListItems.Items.Select(tdli => _todolistitemViewModelFactory(tdli)));
        }
    }
}
