using System;
using ProtoBuf;
using Calretec.ExpertEstimation.WebServices.Shared;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

/// <summary>
/// Lists the items that failed, the items that saved with warnings, and the prior provisional sum
/// state of each item so the change can be undone.
/// </summary>
[ProtoContract]
[DataContract]
public class DirectCostScheduleUpdateProvisionalSumsResponse : SaveWithIdsThatFailedResponseWithPreviousStates<DirectCostScheduleItemProvisionalSumChangingPreviousStateDto>
{
	/// <summary>
	/// Overridden for positional buffer magic; do not delete.
	/// </summary>
	[ProtoMember(1000)]
	[DataMember]
	public override Dictionary<Guid, string[]> FailedUpdatedItems { get; set; }
	/// <summary>
	/// Overridden for positional buffer magic; do not delete.
	/// </summary>
	[ProtoMember(100)]
	[DataMember]
	public override List<DirectCostScheduleItemProvisionalSumChangingPreviousStateDto> PreviousStates { get; set; } = new List<DirectCostScheduleItemProvisionalSumChangingPreviousStateDto>();
	/// <summary>
	/// Overridden for positional buffer magic; do not delete.
	/// </summary>
	[ProtoMember(101)]
	[DataMember]
	public override Dictionary<Guid, string[]> UpdatedItemsWithWarnings { get; set; } = new Dictionary<Guid, string[]>();
}
