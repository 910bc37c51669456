/*
 * Carries a project's changed to-do list as one DTO. The DTO is set by the constructor and
 * otherwise only by deserialization.
 */
using Calretec.ExpertEstimation.Dtos.TodoList;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages
{
    [ProtoContract]
    [DataContract]
    public sealed class TodoListChangedMessage : ProjectScopedMessage
    {
        public TodoListChangedMessage() : base(Guid.Empty)
        {
            ;
        }

        /// <summary>
        /// Stores the DTO reference as given; null is accepted.
        /// </summary>
        public TodoListChangedMessage(Guid projectId, TodoListDto todoList) : base(projectId)
        {
            TodoList = todoList;
        }

        [DataMember]
        [ProtoMember(1)]
        public TodoListDto TodoList { get; private set; }
    }
}
