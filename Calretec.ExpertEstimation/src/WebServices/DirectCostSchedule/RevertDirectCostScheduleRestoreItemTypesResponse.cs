using ProtoBuf;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.WebServices.Shared;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

/// <summary>
/// Only messages come back. Tags 1000 and 1001 must match the ones every peer already uses.
/// </summary>
[ProtoContract]
[DataContract]
public class RevertDirectCostScheduleRestoreItemTypesResponse : ResponseBase
{
	/// <summary>
	/// Overridden for positional buffer magic; do not delete.
	/// </summary>
	[ProtoMember(1000)]
	[DataMember]
	public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();
	/// <summary>
	/// Overridden for positional buffer magic; do not delete.
	/// </summary>
	[ProtoMember(1001)]
	[DataMember]
	public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
}
