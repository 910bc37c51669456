/*
 * Maps Guid keys to UnitPerUnitDto values, so the request holds at most one unit-per-unit entry
 * per key, and protobuf-net replaces the initialized dictionary.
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
	public class InsertResourceUnitPerUnitRequestDto
	{
		[ProtoMember(1, OverwriteList = true)]
		[DataMember]
		public Dictionary<Guid, UnitPerUnitDto> ResourceUnitByResourceName { get; set; } = new Dictionary<Guid, UnitPerUnitDto>();
	}
}
