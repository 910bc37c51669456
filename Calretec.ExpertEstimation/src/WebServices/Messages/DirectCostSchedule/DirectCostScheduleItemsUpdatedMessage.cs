/*
 * Sends the updated states of direct cost schedule items in a project as entity DTOs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.CostSchedules.Entities;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.DirectCostSchedule;

[DataContract]
[ProtoContract]
public sealed class DirectCostScheduleItemsUpdatedMessage
   : ProjectScopedMessage
{
   public DirectCostScheduleItemsUpdatedMessage() : base(Guid.Empty)
   {
   }

   /// <summary>
   /// Copies the array into a new list, but the DTO objects themselves are shared, not cloned. A
   /// null array throws ArgumentNullException.
   /// </summary>
   public DirectCostScheduleItemsUpdatedMessage(
      Guid projectId,
      DirectCostScheduleItemEntityDto[] updatedItems
   ) : base(projectId)
   {
      UpdatedItems = updatedItems.ToList();
   }

   [DataMember]
   [ProtoMember(1, OverwriteList = true)]
   public List<DirectCostScheduleItemEntityDto> UpdatedItems { get; set; } =
      new List<DirectCostScheduleItemEntityDto>();
}
