
/*
 * Carries a project's resource-to-folder assignments as a map from resource Guid to folder Guid.
 */
using ProtoBuf;

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Resource
{
	[DataContract, ProtoContract]
	public sealed class ResourceFolderAllocationsChangedMessage : ProjectScopedMessage
	{
		/// <summary>
		/// Private setter: once the message is built, only the constructor or a serializer replaces
		/// the map, but its contents can still be edited through the returned reference.
		/// </summary>
		[DataMember, ProtoMember(1, OverwriteList = true)]
		public Dictionary<Guid, Guid> ResourceIdToFolderIdMapping { get; private set; } = new Dictionary<Guid, Guid>();

		public ResourceFolderAllocationsChangedMessage() : base(Guid.Empty)
		{
		}

		public ResourceFolderAllocationsChangedMessage(Guid projectId, Dictionary<Guid, Guid> resourceIdToFolderIdMapping)
			: base(projectId)
		{
			ResourceIdToFolderIdMapping = resourceIdToFolderIdMapping;
		}
	}
}
