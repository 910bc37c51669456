using System;
using System.Collections.Generic;
using System.Linq;
using Autofac.Features.Metadata;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Infrastructure.Clipboard;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.ViewModels.TodoList
{
    /// <summary>
    /// Clipboard context of the to-do list: copied items go under the ToDoListItem format, which
    /// the list's PasteToDoListItems strategy pastes; cell and multi-column pastes go through the
    /// list's other strategies.
    /// </summary>
    public class TodoListClipboardContext : StrategyClipboardContextBase<TodoListItemViewModel, ToDoListClipboardModel>
    {
        public TodoListClipboardContext(IEnumerable<Meta<IPasteStrategy, IPasteMetadata>> pasteStrategies, IClipboardManager clipboardManager, IClientEventBroker clientEventBroker)
            : base(pasteStrategies, clipboardManager, clientEventBroker)
        {
        }

        public override void Copy(IEnumerable<TodoListItemViewModel> source, Action onCompleted = null)
        {
            var clipboardModel = new ToDoListClipboardModel
            {
                Items = source.Select(i => new ToDoListItemClipboardModel
                {
                    DateEntered = i.DateEntered,
                    Description = i.Description,
                    EnteredBy = i.EnteredBy,
                    RequiredByDate = i.RequiredByDate,
                    CompletionDate = i.CompletionDate,
                    Responsibility = i.Responsibility,
                    Priority = i.Priority,
                    Comment = i.Comment
                }).ToList()
            };

            // onCompleted is passed through unchanged and may be null, its default.
            SetClipboardData(ClipboardDataFormats.ToDoListItem, clipboardModel, onCompleted);
        }
    }
}
