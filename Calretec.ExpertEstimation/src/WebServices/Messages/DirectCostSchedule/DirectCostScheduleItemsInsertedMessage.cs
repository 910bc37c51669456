/*
 * Announces direct cost schedule items inserted into a project, sent as entity DTOs in the order
 * of the given array.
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
public sealed class DirectCostScheduleItemsInsertedMessage
   : ProjectScopedMessage
{
   public DirectCostScheduleItemsInsertedMessage() : base(Guid.Empty)
   {
   }

   /// <summary>
   /// ToList keeps the array's order and throws ArgumentNullException on a null array.
   /// </summary>
   public DirectCostScheduleItemsInsertedMessage(Guid projectId, DirectCostScheduleItemEntityDto[] insertedItems) :
      base(projectId)
   {
      InsertedItems = insertedItems.ToList();
   }

   /// <summary>
   /// Because of OverwriteList, deserialization replaces the list wholesale.
   /// </summary>
   [DataMember]
   [ProtoMember(1, OverwriteList = true)]
   public List<DirectCostScheduleItemEntityDto> InsertedItems { get; set; } =
      new List<DirectCostScheduleItemEntityDto>();
}
