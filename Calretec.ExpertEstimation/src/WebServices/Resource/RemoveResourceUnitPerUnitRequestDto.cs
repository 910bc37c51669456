/*
 * Pairs each resource id key with one unit-per-unit id value, and since keys are unique, one
 * request names at most one entry per resource.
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
	public class RemoveResourceUnitPerUnitRequestDto
	{
		[ProtoMember(1, OverwriteList = true)]
		[DataMember]
		public Dictionary<Guid, Guid> UnitIdByResourceId { get; set; } = new Dictionary<Guid, Guid>();
	}
}
