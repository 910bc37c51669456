/*
 * Maps resource id keys to UnitPerUnitDto values, one entry per resource, in the same shape as the
 * multiplier and general update requests.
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
	public class UpdateUnitPerUnitCommentRequestDto
	{
		[ProtoMember(1, OverwriteList = true)]
		[DataMember]
		public Dictionary<Guid, UnitPerUnitDto> ResourceUnitByResourceId { get; set; } = new Dictionary<Guid, UnitPerUnitDto>();
	}
}
