/*
 * One template calendar line with an id, line number, total, equivalent ordinary hours and its
 * penalty rate classification entries. It is also marked Serializable.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate;

[Serializable]
[DataContract]
[ProtoContract]
public class TemplateCalendarLineRequestDto
{
	[DataMember]
	[ProtoMember(1)]
	public Guid Id { get; set; }

	[DataMember]
	[ProtoMember(2)]
	public int LineNumber { get; set; }

	/// <summary>
	/// Total and EquivalentOrdinaryHours are plain decimals, so unset values arrive as 0.
	/// </summary>
	[DataMember]
	[ProtoMember(3)]
	public decimal Total { get; set; }

	[DataMember]
	[ProtoMember(4)]
	public decimal EquivalentOrdinaryHours { get; set; }

	/// <summary>
	/// OverwriteList makes decoded entries replace the initial empty list rather than append to it.
	/// </summary>
	[DataMember]
	[ProtoMember(5, OverwriteList = true)]
	public List<TemplateCalendarLinePenaltyRateClassificationRequestDto> PenaltyRateClassifications { get; set; } =
		new();
}
