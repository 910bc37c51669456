/*
 * Carries, for one project, the ProjectSource of each resource as a map from resource Guid to
 * ProjectSource.
 */
using Calretec.ExpertEstimation.Dtos.ProjectManagement;

using ProtoBuf;

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Resource
{
	[DataContract, ProtoContract]
	public sealed class ResourceProjectSourceChangedMessage : ProjectScopedMessage
	{
		/// <summary>
		/// OverwriteList makes protobuf-net swap out this initial empty map instead of merging
		/// decoded pairs into it.
		/// </summary>
		[DataMember, ProtoMember(1, OverwriteList = true)]
		public Dictionary<Guid, ProjectSource> ResourceProjectSources { get; set; } = new Dictionary<Guid, ProjectSource>();

		public ResourceProjectSourceChangedMessage()
			: base(Guid.Empty)
		{ }

		public ResourceProjectSourceChangedMessage(Guid projectId, Dictionary<Guid, ProjectSource> resourceProjectSources)
			: base(projectId)
		{
			ResourceProjectSources = resourceProjectSources;
		}
	}
}
