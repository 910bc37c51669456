/*
 * Template calendar update that carries an array of calendar line DTOs.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate;

[DataContract]
[ProtoContract]
public class UpdateTemplateCalendarRequestDto
{
	/// <summary>
	/// OverwriteList makes the decoded array replace the empty default instead of extending it.
	/// </summary>
	[DataMember]
	[ProtoMember(1, OverwriteList = true)]
	public TemplateCalendarLineRequestDto[] Lines { get; set; } = System.Array.Empty<TemplateCalendarLineRequestDto>();
}
