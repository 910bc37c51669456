using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    /// <summary>
    /// The to-do list items copied together; pasting adds one new item per entry.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class ToDoListClipboardModel : IAmAClipboardModel
    {
        [ProtoMember(1)]
        public List<ToDoListItemClipboardModel> Items { get; set; } = new List<ToDoListItemClipboardModel>();
    }
}
