/*
 * Reports nomination changes for many direct cost schedule items at once, mapping each item id to
 * its new nomination settings, with an optional id for the originating client.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.DirectCostSchedule;

[DataContract]
[ProtoContract]
public sealed class BulkDirectCostSchedItemNominationChangedMessage
   : ProjectScopedMessage
{
   public BulkDirectCostSchedItemNominationChangedMessage() : base(Guid.Empty)
   {
   }

   /// <summary>
   /// Passing no clientId stores null in the base ClientId.
   /// </summary>
   public BulkDirectCostSchedItemNominationChangedMessage(Guid projectId, int? clientId = null) : base(projectId)
   {
      ClientId = clientId;
   }

   [DataMember]
   [ProtoMember(1, OverwriteList = true)]
   public Dictionary<Guid, DirectCostScheduleItemNominationChangedDto> ChangedItems { get; set; } =
      new Dictionary<Guid, DirectCostScheduleItemNominationChangedDto>();
}
