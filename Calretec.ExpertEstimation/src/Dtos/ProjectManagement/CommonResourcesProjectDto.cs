/*
 * Carries one project's id and name, its count of common resources and whether it is linked, for
 * both protobuf-net and DataContract serialization.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.ProjectManagement
{
	[ProtoContract, DataContract]
	public class CommonResourcesProjectDto
	{
		[DataMember, ProtoMember(1)] public Guid ProjectId { get; set; }
		[DataMember, ProtoMember(2)] public string ProjectName { get; set; }
		[DataMember, ProtoMember(3)] public int CommonResourceCount { get; set; }
		[DataMember, ProtoMember(4)] public bool IsLinked { get; set; }
	}
}
