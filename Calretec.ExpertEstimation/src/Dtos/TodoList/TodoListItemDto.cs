using Calretec.ExpertEstimation.Interfaces;

using ProtoBuf;

using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.TodoList
{
    /// <summary>
    /// Flat copy of a to do entry, for transfer between client and server.
    /// </summary>
    [ProtoContract, DataContract]
    public class TodoListItemDto
    {
        public TodoListItemDto()
        { }

        /// <summary>
        /// Values are stored as given, with no validation of dates or priority.
        /// </summary>
        public TodoListItemDto(Guid id, DateTime dateEntered, string description, string enteredBy, DateTime? requiredByDate, DateTime? completionDate, string responsibility, int priority, string comment)
        {
            Id = id;
            DateEntered = dateEntered;
            Description = description;
            EnteredBy = enteredBy;
            RequiredByDate = requiredByDate;
            CompletionDate = completionDate;
            Responsibility = responsibility;
            Priority = priority;
            Comment = comment;
        }

        /// <summary>
        /// Copies each field from item; a null item throws here.
        /// </summary>
        public TodoListItemDto(ITodoListItem item) : this(item.Id, item.DateEntered, item.Description, item.EnteredBy, item.RequiredByDate, item.CompletionDate,
            item.Responsibility, item.Priority, item.Comment)
        { }
        /// <summary>
        /// Gets or sets the To Do List Entry Id
        /// </summary>
        [ProtoMember(1), DataMember]
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the Date the entry was created
        /// </summary>
        [ProtoMember(2), DataMember]
        public DateTime DateEntered { get; set; }

        /// <summary>
        /// Gets or sets the To Do List Description
        /// </summary>
        [ProtoMember(3), DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the Person who Entered the To Do List
        /// </summary>
        [ProtoMember(4), DataMember]
        public string EnteredBy { get; set; }

        /// <summary>
        /// Gets or sets the Date that the To Do List needs to be completed by
        /// </summary>
        [ProtoMember(5), DataMember]
        public DateTime? RequiredByDate { get; set; }

        /// <summary>
        /// Gets or sets the Date To Do List was Completed
        /// </summary>
        [ProtoMember(6), DataMember]
        public DateTime? CompletionDate { get; set; }

        /// <summary>
        /// Gets or sets the Who is responsible for the To Do List
        /// </summary>
        [ProtoMember(7), DataMember]
        public string Responsibility { get; set; }

        /// <summary>
        /// Gets or sets the To Do List Priority Number
        /// </summary>
        [ProtoMember(8), DataMember]
        public int Priority { get; set; }

        /// <summary>
        /// Gets or sets the To Do List Comment
        /// </summary>
        [ProtoMember(9), DataMember]
        public string Comment { get; set; }
    }
}
