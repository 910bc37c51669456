using System;
using System.ComponentModel.DataAnnotations;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.TodoList;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.ViewModels.TodoList
{
    /// <summary>
    /// One row of the to-do list grid. Its properties are named after ToDoListFields, so pastes,
    /// replaces and updates find them by field name.
    /// </summary>
    public class TodoListItemViewModel : ValidatedModelBase, IIdentifiable
    {
        /// <summary>
        /// Builds a new item from a pasted (clipboard) to-do item.
        /// </summary>
        public delegate TodoListItemViewModel Factory(ClipboardModel.ToDoListItemClipboardModel item);

        /// <summary>
        /// A new item, entered today.
        /// </summary>
        public TodoListItemViewModel()
        {
            Id = Guid.NewGuid();
            DateEntered = DateTime.Today;
        }

        public TodoListItemViewModel(TodoListItemDto item)
        {
            Id = item.Id;
            DateEntered = item.DateEntered;
            Description = item.Description;
            EnteredBy = item.EnteredBy;
            RequiredByDate = item.RequiredByDate;
            CompletionDate = item.CompletionDate;
            Responsibility = item.Responsibility;
            Priority = item.Priority;
            Comment = item.Comment;
        }

        /// <summary>
        /// A new item (its own id) with the values of a pasted to-do item.
        /// </summary>
        public TodoListItemViewModel(ClipboardModel.ToDoListItemClipboardModel item)
        {
            Id = Guid.NewGuid();
            DateEntered = item.DateEntered;
            Description = item.Description;
            EnteredBy = item.EnteredBy;
            RequiredByDate = item.RequiredByDate;
            CompletionDate = item.CompletionDate;
            Responsibility = item.Responsibility;
            Priority = item.Priority;
            Comment = item.Comment;
        }

        public Guid Id { get; set; }

        [Required]
        public DateTime DateEntered { get; set; }

        public string Description { get; set; }

        public string EnteredBy { get; set; }

        public DateTime? RequiredByDate { get; set; }

        public DateTime? CompletionDate { get; set; }

        public string Responsibility { get; set; }

        public int Priority { get; set; }

        public string Comment { get; set; }
    }
}
