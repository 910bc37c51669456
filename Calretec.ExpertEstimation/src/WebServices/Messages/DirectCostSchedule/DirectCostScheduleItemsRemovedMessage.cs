/*
 * Lists the ids of direct cost schedule items removed from a project.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.DirectCostSchedule;

[ProtoContract]
[DataContract]
public sealed class DirectCostScheduleItemsRemovedMessage
   : ProjectScopedMessage
{
   public DirectCostScheduleItemsRemovedMessage() : base(Guid.Empty)
   {
   }

   /// <summary>
   /// The ids are copied into a new list in array order, and duplicates are kept as given.
   /// </summary>
   public DirectCostScheduleItemsRemovedMessage(Guid projectId, Guid[] removedIds) : base(projectId)
   {
      RemovedIds = removedIds.ToList();
   }

   [DataMember]
   [ProtoMember(1, OverwriteList = true)]
   public List<Guid> RemovedIds { get; set; } = new List<Guid>();
}
