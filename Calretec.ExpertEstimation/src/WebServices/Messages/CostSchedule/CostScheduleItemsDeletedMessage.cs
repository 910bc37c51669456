/*
 * Lists the ids of cost schedule items deleted from one project.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule;

[DataContract]
[ProtoContract]
public sealed class CostScheduleItemsDeletedMessage
   : ProjectScopedMessage
{
   public CostScheduleItemsDeletedMessage() : base(Guid.Empty)
   {
   }

   /// <summary>
   /// ToList copies the array into a new list, and a null array throws ArgumentNullException.
   /// </summary>
   public CostScheduleItemsDeletedMessage(Guid projectId, Guid[] ids) : base(projectId)
   {
      CostScheduleItemIds = ids.ToList();
   }

   [DataMember]
   [ProtoMember(1, OverwriteList = true)]
   public List<Guid> CostScheduleItemIds { get; set; } = new List<Guid>();
}
