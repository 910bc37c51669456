/*
 * Penalty rate classification metadata for one calculation sheet, carried with an int VersionHash.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate;

[DataContract]
[ProtoContract]
public class PenaltyRateClassificationMetadataListDto
{
	[DataMember]
	[ProtoMember(1)]
	public Guid CalculationSheetId { get; set; }

	[DataMember]
	[ProtoMember(2)]
	public int VersionHash { get; set; }

	/// <summary>
	/// OverwriteList makes protobuf-net replace the default empty array instead of appending
	/// decoded items to it.
	/// </summary>
	[DataMember]
	[ProtoMember(3, OverwriteList = true)]
	public virtual PenaltyRateClassificationMetadataDto[] PenaltyRateClassifications { get; set; } =
		Array.Empty<PenaltyRateClassificationMetadataDto>();
}
