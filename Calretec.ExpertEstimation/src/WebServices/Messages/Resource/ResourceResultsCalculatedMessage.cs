/*
 * Project-scoped message carrying calculated resource results as a list of ResourceResultDto.
 */
using Calretec.ExpertEstimation.Dtos.Resources;

using ProtoBuf;

using System;
using System.Linq;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Resource
{
	[DataContract, ProtoContract]
	public sealed class ResourceResultsCalculatedMessage : ProjectScopedMessage
	{
		[DataMember, ProtoMember(1, OverwriteList = true)]
		public System.Collections.Generic.List<ResourceResultDto> ResourceResults { get; set; } = new System.Collections.Generic.List<ResourceResultDto>();

		public ResourceResultsCalculatedMessage()
			: base(Guid.Empty)
		{ }

		public ResourceResultsCalculatedMessage(Guid projectId, ResourceResultDto[] resourceResults)
			: base(projectId)
		{
			// ToList builds a new list from the array, so later edits to the array do not change
			// the message; a null array throws ArgumentNullException.
			ResourceResults = resourceResults.ToList();
		}
	}
}
