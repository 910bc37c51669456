using System;
using ProtoBuf;
using Calretec.ExpertEstimation.WebServices.Shared;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

/// <summary>
/// Has the same contract as the other failure-only responses. The tag 1000 is fixed.
/// </summary>
[ProtoContract]
[DataContract]
public class UpdateDirectCostScheduleItemIsHiddenResponse : SaveWithIdsThatFailedResponseBase
{
	/// <summary>
	/// Overridden for positional buffer magic; do not delete.
	/// </summary>
	[ProtoMember(1000)]
	[DataMember]
	public override Dictionary<Guid, string[]> FailedUpdatedItems { get; set; }
}
