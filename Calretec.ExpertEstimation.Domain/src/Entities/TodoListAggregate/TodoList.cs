/*
 * Holds a project's to-do list as an aggregate owning its items, with Json.NET constructors for
 * loading and protobuf surrogates for binary serialization. New lists get a random LockId; loaded
 * lists keep theirs. SetItems is the only member that changes the item collection, and it reports
 * each change through DomainFacts.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Facts.TodoList;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.TodoListAggregate
{
    [ProtoContract(Surrogate = typeof(TodoListSurrogate))]
    public class TodoList : OneToOneAggregateOfAProject, ITodoList, IGetPersisted
    {
        /// <summary>
        /// Readonly, so the list object never changes; SetItems only clears and refills it.
        /// </summary>
        private readonly List<TodoListItem> _items = new List<TodoListItem>();

        public TodoList() : base() { }

        [JsonConstructor]
        public TodoList(Guid id, Guid lockId, IEnumerable<TodoListItem> items) : base(id)
        {
            LockId = lockId;

            // A null items argument leaves the list empty instead of making AddRange throw.
            if (items != null)
            {
                this._items.AddRange(items);
            }
        }

        public TodoList(Guid projectId) : base(projectId)
        {
            // Each list created for a project gets its own random LockId; the JSON constructor
            // keeps the stored one instead.
            LockId = Guid.NewGuid();
        }

        public Guid LockId { get; set; }

        /// <summary>
        /// Exposes the backing list itself typed as an interface, so callers see later SetItems
        /// changes.
        /// </summary>
        public IEnumerable<ITodoListItem> Items => this._items;

        public void SetItems(TodoListItem[] items)
        {
            _items.Clear();
            _items.AddRange(items);
            DomainFacts.Raise(new TodoListChanged(this));
        }
    }

    [ProtoContract(Surrogate = typeof(TodoListItemSurrogate))]
    public class TodoListItem : Entity, ITodoListItem, IGetPersisted
    {
        public TodoListItem() : base() { }

        /// <summary>
        /// Takes no id, so Id starts as the new Guid made by Entity's parameterless constructor.
        /// </summary>
        [JsonConstructor]
        public TodoListItem(DateTime dateEntered,
                            string description,
                            string enteredBy,
                            DateTime? requiredByDate,
                            DateTime? completionDate,
                            string responsibility,
                            int priority,
                            string comment)
        {
            this.DateEntered = dateEntered;
            this.Description = description;
            this.EnteredBy = enteredBy;
            this.RequiredByDate = requiredByDate;
            this.CompletionDate = completionDate;
            this.Responsibility = responsibility;
            this.Priority = priority;
            this.Comment = comment;
        }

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
