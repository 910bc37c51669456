/*
 * Serializable record of a project id and the title string for its other resource type, sent as
 * protobuf fields 1 and 2.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Resources
{
	[ProtoContract]
	[DataContract]
	public class ProjectOtherResourceTypeLabelDto
	{
		[ProtoMember(1)]
		[DataMember]
		public Guid Projectid { get; set; }

		[ProtoMember(2)]
		[DataMember]
		public string OtherResourceTypeTitle { get; set; }
	}
}
