/*
 * Lists the ids of direct schedule items to remove, together with a lock scope Guid. The id list
 * defaults to empty when none is sent.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

[ProtoContract]
[DataContract]
public class RemoveDirectScheduleItemsRequest : IRequest
{
    [DataMember]
    [ProtoMember(1)]
    public List<Guid> Ids { get; set; } = new List<Guid>();

    [DataMember]
    [ProtoMember(2)]
    public Guid LockScope { get; set; }
}
