/*
 * Maps item note ids to their new content text for one project.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.ItemNotes
{
	[DataContract]
	[ProtoContract]
	public sealed class ItemNoteContentsUpdatedMessage
		: ProjectScopedMessage
	{
		[DataMember]
		[ProtoMember(1, OverwriteList = true)]
		public Dictionary<Guid, string> ItemNoteContentById { get; private set; }
			= new Dictionary<Guid, string>();

		public ItemNoteContentsUpdatedMessage() : base(Guid.Empty)
		{
		}

		/// <summary>
		/// Keeps a reference to the caller's dictionary rather than copying it. A null argument
		/// replaces the initializer's empty dictionary with null.
		/// </summary>
		public ItemNoteContentsUpdatedMessage(Guid projectId, Dictionary<Guid, string> itemNoteContentById) : base(projectId)
		{
			ItemNoteContentById = itemNoteContentById;
		}
	}
}
