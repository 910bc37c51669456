/*
 * Metadata for one penalty rate classification, holding an id, name, description and a decimal
 * factor.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate;

[DataContract]
[ProtoContract]
public class PenaltyRateClassificationMetadataDto
{
	[DataMember]
	[ProtoMember(1)]
	public Guid Id { get; set; }

	[DataMember]
	[ProtoMember(2)]
	public string Name { get; set; }

	[DataMember]
	[ProtoMember(3)]
	public string Description { get; set; }

	/// <summary>
	/// The factor is not nullable, so an unset factor decodes as 0.
	/// </summary>
	[DataMember]
	[ProtoMember(4)]
	public decimal Factor { get; set; }
}
