/*
 * Reports resource changes for one project as three ResourceDto maps keyed by resource Guid, for
 * created, updated and removed resources, plus an optional lock scope. The full constructor sets
 * all four together.
 */
using Calretec.ExpertEstimation.WebServices.Resource;

using ProtoBuf;

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Resource
{
	[DataContract, ProtoContract]
	public sealed class ResourcesUpdatedMessage : ProjectScopedMessage
	{
		/// <summary>
		/// Each of the three maps uses OverwriteList, so protobuf-net replaces the initial empty
		/// dictionary rather than adding decoded entries to it.
		/// </summary>
		[DataMember, ProtoMember(1, OverwriteList = true)]
		public Dictionary<Guid, ResourceDto> CreatedById { get; set; } = new Dictionary<Guid, ResourceDto>();

		[DataMember, ProtoMember(2, OverwriteList = true)]
		public Dictionary<Guid, ResourceDto> UpdatedById { get; set; } = new Dictionary<Guid, ResourceDto>();

		[DataMember, ProtoMember(3, OverwriteList = true)]
		public Dictionary<Guid, ResourceDto> RemovedById { get; set; } = new Dictionary<Guid, ResourceDto>();

		[DataMember, ProtoMember(4)]
		public Guid? LockScope { get; set; }

		public ResourcesUpdatedMessage()
			: base(Guid.Empty)
		{ }

		/// <summary>
		/// lockScope defaults to null, and the three maps are stored by reference rather than
		/// copied.
		/// </summary>
		public ResourcesUpdatedMessage(Guid projectId, Dictionary<Guid, ResourceDto> createdById, Dictionary<Guid, ResourceDto> updatedById, Dictionary<Guid, ResourceDto> removedById, Guid? lockScope = null) : base(projectId)
		{
			CreatedById = createdById;
			UpdatedById = updatedById;
			RemovedById = removedById;
			LockScope = lockScope;
		}
	}
}
