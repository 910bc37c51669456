/*
 * Carries result DTOs for the direct cost schedule items of one project. The list holds whatever
 * the caller passes and is not filtered here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.DirectCostSchedule;

[DataContract]
[ProtoContract]
public sealed class DirectCostScheduleResultsCalculatedMessage
   : ProjectScopedMessage
{
   public DirectCostScheduleResultsCalculatedMessage() : base(Guid.Empty)
   {
   }

   public DirectCostScheduleResultsCalculatedMessage(
      Guid projectId,
      DirectCostScheduleItemResultDto[] itemResultsThatChanged
   ) : base(projectId)
   {
      ItemResultsThatChanged = itemResultsThatChanged.ToList();
   }

   /// <summary>
   /// With a private setter and OverwriteList, only a serializer replaces the list after
   /// construction, and it replaces the initializer's empty list rather than appending to it.
   /// </summary>
   [DataMember]
   [ProtoMember(1, OverwriteList = true)]
   public List<DirectCostScheduleItemResultDto> ItemResultsThatChanged { get; private set; } =
      new List<DirectCostScheduleItemResultDto>();
}
