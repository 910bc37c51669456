/*
 * Penalty rate classification entry on a template calendar line, holding an id, name and decimal
 * value.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate;

[DataContract]
[ProtoContract]
public class TemplateCalendarLinePenaltyRateClassificationRequestDto
{
	[DataMember]
	[ProtoMember(1)]
	public Guid Id { get; set; }

	[DataMember]
	[ProtoMember(2)]
	public string Name { get; set; }

	/// <summary>
	/// The value is not nullable, so an omitted value decodes as 0.
	/// </summary>
	[DataMember]
	[ProtoMember(3)]
	public decimal Value { get; set; }
}
