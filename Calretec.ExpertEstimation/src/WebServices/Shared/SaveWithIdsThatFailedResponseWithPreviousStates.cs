/*
 * Abstract save-response base that adds a list of previous states of type T, restricted to
 * PreviousStateDtoBase. It also adds a map from item ids to warning messages. The two direct cost
 * schedule responses registered here derive from it.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.WebServices.DirectCostSchedule;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Shared
{
  [ProtoContract]
  [DataContract]
  [ProtoInclude(10020, typeof(DirectCostScheduleUpdateProvisionalSumsResponse))]
  [ProtoInclude(10021, typeof(DirectCostScheduleUpdateNominationsResponse))]
  public abstract class SaveWithIdsThatFailedResponseWithPreviousStates<T> : SaveWithIdsThatFailedResponseBase
    where T : PreviousStateDtoBase
  {
    /// <summary>
    /// Neither member carries a protobuf field number at this level.
    /// </summary>
    public abstract List<T> PreviousStates { get; set; }
    public abstract Dictionary<Guid, string[]> UpdatedItemsWithWarnings { get; set; }
  }
}
