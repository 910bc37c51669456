/*
 * Ids of direct cost schedule items to outdent, plus a map from item id to an original IsHidden
 * flag sent with the request. Both collections default to empty when nothing is sent.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

[ProtoContract]
[DataContract]
public class UpdateDirectCostScheduleOutdentRequest : IRequest
{
    [DataMember]
    [ProtoMember(1)]
    public List<Guid> OutdentItemIds { get; set; } = new List<Guid>();

    [DataMember]
    [ProtoMember(2)]
    public Dictionary<Guid, bool> OriginalIsHiddenValues { get; set; } = new Dictionary<Guid, bool>();
}
