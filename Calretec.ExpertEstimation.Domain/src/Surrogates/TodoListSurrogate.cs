/*
 * Converts a to-do list, with its items and version, to and from protobuf contract form. Items go
 * through the item surrogate's implicit operators, and null stays null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.TodoListAggregate;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class TodoListSurrogate
    {
        /// <summary>
        /// Uses an empty list rather than null before deserialization fills Items.
        /// </summary>
        public TodoListSurrogate() => Items = new List<TodoListItemSurrogate>();

        public TodoListSurrogate(Guid id, Guid lockId, List<TodoListItemSurrogate> items, int version)
        {
            Id = id;
            LockId = lockId;
            Items = items;
            Version = version;
        }

        [ProtoMember(1)]
        public Guid Id { get; }

        [ProtoMember(2)]
        public Guid LockId { get; }

        [ProtoMember(3)]
        public List<TodoListItemSurrogate> Items { get; }
        
        [ProtoMember(4)]
        public int Version { get; }

        public static implicit operator TodoListSurrogate(TodoList value)
        {
            return value == null
                ? (TodoListSurrogate)null
                : new TodoListSurrogate(value.Id, value.LockId, value.Items.Select(i => (TodoListItemSurrogate)(TodoListItem)i).ToList(), value.Version);
        }

        public static implicit operator TodoList(TodoListSurrogate value)
        {
            // Version is not a constructor parameter, so it is copied back through the
            // initializer.
            return value == null
                ? null
                : new TodoList(value.Id, value.LockId, value.Items.Select(i => (TodoListItem)i).ToList()) { Version = value.Version };
        }
    }
}
