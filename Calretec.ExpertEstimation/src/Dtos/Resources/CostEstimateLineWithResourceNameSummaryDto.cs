/*
 * Serializable summary of one cost estimate line. It holds the line's id and number, an optional
 * resource id and quantity, and the names of the defines it references.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Resources
{
	[ProtoContract]
	[DataContract]
	[Serializable]
	public class CostEstimateLineWithResourceNameSummaryDto
	{
		[ProtoMember(1)]
		[DataMember]
		public Guid Id { get; set; }

		[ProtoMember(2)]
		[DataMember]
		public int LineNumber { get; set; }

		[ProtoMember(3)]
		[DataMember]
		public Guid? ResourceId { get; set; }

		[ProtoMember(4)]
		[DataMember]
		public decimal? Quantity { get; set; }

		/// <summary>
		/// Initialized empty, so a newly built instance never exposes a null list here.
		/// </summary>
		[ProtoMember(5)]
		[DataMember]
		public List<string> ReferencedDefines { get; set; } = new List<string>();
	}
}
