/*
 * Pairs one resource id with its policy breach messages. The list starts empty, so under
 * protobuf-net a result without messages still has a non-null list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using ProtoBuf;

// ReSharper disable once CheckNamespace
namespace Calretec.ExpertEstimation.WebServices.Resource
{
	[ProtoContract]
	[DataContract]
	[Serializable]
	public class ResourcePolicyValidationResultDto
	{
		[ProtoMember(1)]
		[DataMember]
		public Guid ResourceId { get; set; }

		[ProtoMember(2, OverwriteList = true)]
		[DataMember]
		public List<string> PolicyBreachMessages { get; set; } = new List<string>();
	}
}
