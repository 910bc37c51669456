/*
 * Announces direct cost schedule items added to a project as full entity DTOs, together with one
 * scope reference id for the whole batch.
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
public sealed class DirectCostScheduleItemsAddedMessage
   : ProjectScopedMessage
{
   public DirectCostScheduleItemsAddedMessage() : base(Guid.Empty)
   {
   }

   /// <summary>
   /// ToList copies the array's elements into a new list, so later changes to the array do not
   /// reach the message. A null array throws ArgumentNullException.
   /// </summary>
   public DirectCostScheduleItemsAddedMessage(
      Guid projectId,
      DirectCostScheduleItemEntityDto[] addedItems,
      Guid scopeReferenceId
   ) :
      base(projectId)
   {
      AddedItems = addedItems.ToList();
      ScopeReferenceId = scopeReferenceId;
   }

   /// <summary>
   /// OverwriteList makes protobuf-net replace, not extend, the initializer's empty list.
   /// </summary>
   [DataMember]
   [ProtoMember(1, OverwriteList = true)]
   public List<DirectCostScheduleItemEntityDto> AddedItems { get; set; } =
      new List<DirectCostScheduleItemEntityDto>();

   /// <summary>
   /// See <see cref="OverheadCostScheduleItemsAddedWorkflowMessage.ScopeReferenceId"></see>.
   /// </summary>
   [DataMember]
   [ProtoMember(2)]
   public Guid ScopeReferenceId { get; set; }
}
