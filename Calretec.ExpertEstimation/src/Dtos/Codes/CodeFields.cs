/*
 * Three separate bit-flag sets that name the fields of a code, a code level and a direct-cost code
 * allocation. Each member is a single power of two, so a caller can combine several with bitwise
 * OR and test one with a mask, and None (0) means no field. All three are marked for both
 * data-contract and protobuf-net serialization.
 */
namespace Calretec.ExpertEstimation.Dtos.Codes
{
	using ProtoBuf;
	using System;
	using System.ComponentModel;
	using System.Runtime.Serialization;
	using Attributes;
	using FeatureToggling;




	[Flags]
	[DataContract]
	[ProtoContract()]
	public enum CodeFields
	{
		[SupportedInEditions(Editions.All)]
		[EnumMember]
		None = 0,


		[Description("Name")]
		[SupportedInEditions(Editions.All)]
		[EnumMember]
		Name = 1,

		[Description("Description")]
		[SupportedInEditions(Editions.All)]
		[EnumMember]
		Description = 2,

		[Description("Quantity")]
		[SupportedInEditions(Editions.All)]
		[EnumMember]
		Quantity = 4,

		[Description("Unit")]
		[SupportedInEditions(Editions.All)]
		[EnumMember]
		Unit = 8,

		[Description("LookUp Value")]
		[SupportedInEditions(Editions.All)]
		[EnumMember]
		LookupValue = 16,

		/// <summary>
		/// This member and the three after it (32 up to 256) carry ExcludeFromSpecialPaste, while
		/// the five lower bits do not.
		/// </summary>
		[Description("AllocatedResourceNames")]
		[SupportedInEditions(Editions.All)]
		[EnumMember]
		[ExcludeFromSpecialPaste]
		AllocatedResourceNames = 32,

		[Description("AllocatedDirectCostScheduleItems")]
		[SupportedInEditions(Editions.All)]
		[EnumMember]
		[ExcludeFromSpecialPaste]
		AllocatedDirectCostScheduleItems = 64,

		[Description("ParentId")]
		[SupportedInEditions(Editions.All)]
		[EnumMember]
		[ExcludeFromSpecialPaste]
		ParentId = 128,

		[Description("AllocatedMatrixItems")]
		[SupportedInEditions(Editions.All)]
		[EnumMember]
		[ExcludeFromSpecialPaste]
		AllocatedMatrixItems = 256,
	}


	/// <summary>
	/// Name and Description use 1 and 2 here, matching CodeFields, but the two enums are distinct
	/// types and mixing them needs an explicit cast.
	/// </summary>
	[Flags]
	[DataContract]
	[ProtoContract()]
	public enum CodeLevelFields
	{
		[SupportedInEditions(Editions.All)]
		[EnumMember]
		None = 0,

		[Description("Name")]
		[SupportedInEditions(Editions.All)]
		[EnumMember]
		Name = 1,

		[Description("Description")]
		[SupportedInEditions(Editions.All)]
		[EnumMember]
		Description = 2,
	}

	[Flags]
	[DataContract]
	[ProtoContract()]
	public enum DirectCostCodeAllocationFields
	{
		[SupportedInEditions(Editions.All)]
		[EnumMember]
		None = 0,

		/// <summary>
		/// Setting both members of this enum gives 3.
		/// </summary>
		[Description("Allocated Percentage")]
		[SupportedInEditions(Editions.All)]
		[EnumMember]
		AllocatedPercentage = 1,


		[Description("Allocation Type")]
		[SupportedInEditions(Editions.All)]
		[EnumMember]
		AllocationType = 2,
	}
}
