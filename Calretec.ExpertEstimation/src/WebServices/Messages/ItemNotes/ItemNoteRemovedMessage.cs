/*
 * Lists the ids of item notes removed from a project.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.ItemNotes
{
	[DataContract]
	[ProtoContract]
	public sealed class ItemNoteRemovedMessage
		: ProjectScopedMessage
	{
		[DataMember]
		[ProtoMember(1, OverwriteList = true)]
		public List<Guid> RemovedItemNoteIds { get; set; } = new List<Guid>();

		public ItemNoteRemovedMessage() : base(Guid.Empty)
		{
		}

		/// <summary>
		/// Accepts any sequence and materialises it once with ToList, so a lazy query runs here. A
		/// null argument throws ArgumentNullException.
		/// </summary>
		public ItemNoteRemovedMessage(Guid projectId, IEnumerable<Guid> removedItemNoteIds) : base(projectId)
		{
			RemovedItemNoteIds = removedItemNoteIds.ToList();
		}
	}
}
