/*
 * Abstract project-scoped notification mapping each moved item id to its new parent id. The direct
 * and overhead variants derive from it, and protobuf-net tells them apart by subtype tag.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule;

/// <summary>
/// Subtype tags 10001 and 10002 must not clash with member tags 100 and 101, and must not change
/// once messages are exchanged.
/// </summary>
[DataContract]
[ProtoContract]
[ProtoInclude(10001, typeof(DirectCostScheduleItemBulkParentChangedMessage))]
[ProtoInclude(10002, typeof(OverheadCostScheduleItemBulkParentChangedMessage))]
public abstract class CostScheduleItemBulkParentChangedMessage
   : ProjectScopedMessage
{
   public CostScheduleItemBulkParentChangedMessage() : base(Guid.Empty)
   {
   }

   public CostScheduleItemBulkParentChangedMessage(Guid projectId) : base(projectId)
   {
   }

   [DataMember]
   [ProtoMember(100, OverwriteList = true)]
   public Dictionary<Guid, Guid> ParentIdByItemId { get; set; } = new Dictionary<Guid, Guid>();

   [DataMember]
   [ProtoMember(101, OverwriteList = true)]
   public Dictionary<Guid, Guid> EffectiveParentIdByItemId { get; set; } = new Dictionary<Guid, Guid>();
}
