/*
 * Response to a template calendar update that carries only error and info message lists, tagged
 * 1000 and 1001.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate;

[DataContract]
[ProtoContract]
public class UpdateTemplateCalendarResponse : ResponseBase
{
	/// <summary>
	/// The empty defaults mean a normally built response reports no messages until something is
	/// added.
	/// </summary>
	[DataMember]
	[ProtoMember(1000)]
	public override List<ResponseMessage> ErrorMessages { get; set; } = new();

	[DataMember]
	[ProtoMember(1001)]
	public override List<ResponseMessage> InfoMessages { get; set; } = new();
}
