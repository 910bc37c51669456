/*
 * Mirrors a to-do list item as a protobuf contract with nine tagged fields and converts it to and
 * from the domain entity through implicit operators, keeping null as null.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.TodoListAggregate;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class TodoListItemSurrogate
    {
        /// <summary>
        /// Tag numbers 1 to 9 fix each field's place in stored data, so new fields need new numbers
        /// and the existing ones must keep theirs.
        /// </summary>
        [ProtoMember(1)]
        public Guid Id { get; }

        [ProtoMember(2)]
        public DateTime DateEntered { get; }

        [ProtoMember(3)]
        public string Description { get; }

        [ProtoMember(4)]
        public string EnteredBy { get; }

        /// <summary>
        /// Nullable dates keep "not set" distinct from a default date across a round trip.
        /// </summary>
        [ProtoMember(5)]
        public DateTime? RequiredByDate { get; }

        [ProtoMember(6)]
        public DateTime? CompletionDate { get; }

        [ProtoMember(7)]
        public string Responsibility { get; }

        [ProtoMember(8)]
        public int Priority { get; }
        
        [ProtoMember(9)]
        public string Comment { get; }

        /// <summary>
        /// Parameterless constructor for the serializer; all members keep their defaults.
        /// </summary>
        public TodoListItemSurrogate() { }

        public TodoListItemSurrogate(Guid id, DateTime dateEntered, string description, string enteredBy,
            DateTime? requiredByDate, DateTime? completionDate, string responsibility, int priority, string comment)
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

        public static implicit operator TodoListItemSurrogate(TodoListItem value)
        {
            return value == null
                ? null
                : new TodoListItemSurrogate(value.Id, value.DateEntered, value.Description, value.EnteredBy,
                    value.RequiredByDate, value.CompletionDate, value.Responsibility, value.Priority, value.Comment);
        }

        public static implicit operator TodoListItem(TodoListItemSurrogate value)
        {
            // The entity constructor takes no id, so Id is restored afterwards through the
            // initializer; without that step the entity would not carry the stored id.
            return value == null
                ? null
                : new TodoListItem(value.DateEntered, value.Description, value.EnteredBy, value.RequiredByDate,
                    value.CompletionDate, value.Responsibility, value.Priority, value.Comment) { Id = value.Id };
        }
    }
}
