/*
 * Carries a map from project id to project name, marked for protobuf-net and DataContract
 * serialisation, with the dictionary starting empty rather than null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Calretec.ExpertEstimation;
using Calretec.ExpertEstimation.Dtos;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Projects
{
	[ProtoContract]
	[DataContract]
	public class ProjectNamesAndIdDto
	{
		[ProtoMember(1)]
		[DataMember]
		public Dictionary<Guid, string> ProjectNamesByProjectId { get; set; } = new Dictionary<Guid, string>();
	}
}
