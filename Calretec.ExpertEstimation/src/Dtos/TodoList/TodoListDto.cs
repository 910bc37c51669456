using Calretec.ExpertEstimation.Interfaces;

using ProtoBuf;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.TodoList
{
    /// <summary>
    /// The to-do list of a project: its items, the record id to lock before editing it and its
    /// version.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class TodoListDto
    {
        public TodoListDto()
        { }

        /// <summary>
        /// Copies the list's lock id, version and items, in order.
        /// </summary>
        public TodoListDto(ITodoList todoList)
        {
            LockId = todoList.LockId;
            Version = todoList.Version;
            Items = todoList.Items.Select(item => new TodoListItemDto(item)).ToList();
        }

        [ProtoMember(1), DataMember]
        public Guid LockId { get; set; }

        [ProtoMember(2), DataMember]
        public int Version { get; set; }

        [ProtoMember(3), DataMember]
        public List<TodoListItemDto> Items { get; set; } = new List<TodoListItemDto>();
    }
}
