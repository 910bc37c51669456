/*
 * Sends newly added item notes for a project, keyed by note id.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.ItemNotes;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.ItemNotes
{
	[DataContract]
	[ProtoContract]
	public sealed class ItemNoteAddedMessage
		: ProjectScopedMessage
	{
		[ProtoMember(1, OverwriteList = true)]
		[DataMember]
		public Dictionary<Guid, ItemNoteDto> NewItemNotesById { get; private set; }
			= new Dictionary<Guid, ItemNoteDto>();

		public ItemNoteAddedMessage() : base(Guid.Empty)
		{
		}
		/// <summary>
		/// Stores the caller's dictionary itself, not a copy, so later changes by the caller show
		/// up in the message. Passing null leaves the property null.
		/// </summary>
		public ItemNoteAddedMessage(Guid projectId, Dictionary<Guid, ItemNoteDto> newItemNotesById) : base(projectId)
		{
			NewItemNotesById = newItemNotesById;
		}
	}
}
