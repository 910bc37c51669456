/*
 * Protobuf-net-only list of unit-per-unit ids, with no DataContract or DataMember markings, unlike
 * its neighbours.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Resource
{
	[ProtoContract]
	public sealed class RemovedUnitPerUnitDto
	{
		[ProtoMember(1, OverwriteList = true)]
		public List<Guid> UnitPerUnitIds { get; set; } = new List<Guid>();
	}
}
