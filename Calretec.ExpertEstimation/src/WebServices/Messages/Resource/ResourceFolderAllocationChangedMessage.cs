
/*
 * Reports that one resource of a project was allocated to a new folder; the project and resource
 * Guids go to the base class, and only the folder Guid is kept here.
 */
using ProtoBuf;

using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Resource
{
	[DataContract, ProtoContract]
	public sealed class ResourceFolderAllocationChangedMessage : ProjectScopedMessageForAnEntity
	{
		public ResourceFolderAllocationChangedMessage() : base(Guid.Empty, Guid.Empty)
		{
		}

		public ResourceFolderAllocationChangedMessage(Guid projectId, Guid resourceId, Guid newFolderId)
			: base(projectId, resourceId)
		{
			NewFolderId = newFolderId;
		}

		[DataMember, ProtoMember(1)]
		public Guid NewFolderId { get; set; }
	}
}
