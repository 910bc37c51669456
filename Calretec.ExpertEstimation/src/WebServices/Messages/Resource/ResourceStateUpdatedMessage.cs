/*
 * Reports a ResourceState for each resource of one project, as a map from resource Guid to the
 * enum value.
 */
using Calretec.ExpertEstimation.Enums;

using ProtoBuf;

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Resource
{
	[DataContract, ProtoContract]
	public sealed class ResourceStateUpdatedMessage : ProjectScopedMessage
	{
		/// <summary>
		/// OverwriteList makes protobuf-net replace rather than extend this initial empty
		/// dictionary when decoding.
		/// </summary>
		[DataMember, ProtoMember(1, OverwriteList = true)]
		public Dictionary<Guid, ResourceState> ResourceStateByResourceId { get; set; } = new Dictionary<Guid, ResourceState>();

		public ResourceStateUpdatedMessage()
			: base(Guid.Empty)
		{ }

		public ResourceStateUpdatedMessage(Guid projectId, Dictionary<Guid, ResourceState> resourceStateByResourceId)
			: base(projectId)
		{
			ResourceStateByResourceId = resourceStateByResourceId;
		}
	}
}
