/*
 * Bit-flag set naming the fields of a code set, so several fields can travel in one value. Each
 * member also carries a display text, an edition marking, and markings for data-contract and
 * protobuf-net serialization.
 */
namespace Calretec.ExpertEstimation.Dtos.CodeSets
{
	using ProtoBuf;
	using System;
	using System.ComponentModel;
	using System.Runtime.Serialization;
	using Attributes;
	using FeatureToggling;



	/// <summary>
	/// Each value is a single power of two, so Name | Reference gives 9 and a mask test on 8 picks
	/// out Reference alone.
	/// </summary>
	[Flags]
	[DataContract]
	[ProtoContract()]
	public enum CodeSetFields
	{
		[SupportedInEditions(Editions.All)]
		[EnumMember]
		None = 0,

		[Description( "Name" )]
		[SupportedInEditions(Editions.All)]
		[EnumMember]
		Name = 1, 

		[Description("Description")]
		[SupportedInEditions(Editions.All)]
		[EnumMember]
		Description = 2, 

		[Description("Values Calculate Based on Spread Results")]
		[SupportedInEditions(Editions.All)]
		[EnumMember]
		ValuesCalculatedBasedOnSpreadResults = 4, 

		[Description( "Reference" )]
		[SupportedInEditions(Editions.All)]
		[EnumMember]
		Reference = 8,

		[Description("Inherit Allocations Mode")]
		[SupportedInEditions(Editions.All)]
		[EnumMember]
		InheritAllocationsMode = 16,
	}
}
