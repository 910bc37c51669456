/*
 * Project-scoped message mapping each item id to a set of allocations. The constructor takes only
 * project and client, so senders add entries afterwards. On protobuf-net reads, OverwriteList
 * replaces the initializer's empty dictionary instead of merging into it.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.NestedCollectionDtos;

namespace Calretec.ExpertEstimation.WebServices.Messages.DirectCostSchedule;

[DataContract]
[ProtoContract]
public sealed class DirectCostHiddenItemAllocatedTosChangedMessage
   : ProjectScopedMessage
{
   public DirectCostHiddenItemAllocatedTosChangedMessage() : base(Guid.Empty)
   {
   }

   /// <summary>
   /// Omitting clientId stores null in the base ClientId.
   /// </summary>
   public DirectCostHiddenItemAllocatedTosChangedMessage(Guid projectId, int? clientId = null) : base(projectId)
   {
      ClientId = clientId;
   }

   /// <summary>
   /// The allocations for the direct cost schedule transferred to the hidden item.
   /// </summary>
   [ProtoMember(1, OverwriteList = true)]
   [DataMember]
   public Dictionary<Guid, CostScheduleAllocationsDto> DirectAllocationsByItemId { get; set; } =
      new Dictionary<Guid, CostScheduleAllocationsDto>();
}
