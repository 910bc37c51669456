/*
 * Maps item note ids to their new titles for one project.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.ItemNotes
{
	[DataContract]
	[ProtoContract]
	public sealed class ItemNoteTitlesUpdatedMessage
		: ProjectScopedMessage
	{
		[DataMember]
		[ProtoMember(1, OverwriteList = true)]
		public Dictionary<Guid, string> ItemNoteTitleById { get; private set; }
			= new Dictionary<Guid, string>();

		public ItemNoteTitlesUpdatedMessage() : base(Guid.Empty)
		{
		}

		/// <summary>
		/// The dictionary is stored by reference, and the private setter means only this
		/// constructor or a serializer replaces it.
		/// </summary>
		public ItemNoteTitlesUpdatedMessage(Guid projectId, Dictionary<Guid, string> itemNoteTitleById) : base(projectId)
		{
			ItemNoteTitleById = itemNoteTitleById;
		}
	}
}
