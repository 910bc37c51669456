/*
 * Carries a cost schedule item's new description to project listeners. The project and item ids
 * are held by the entity-scoped base, and the message can optionally record the client that made
 * the change.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule;

/// <summary>
/// Message to inform users of a description change
/// </summary>
[DataContract]
[ProtoContract]
public sealed class CostScheduleItemDescriptionChangedMessage
   : ProjectScopedMessageForAnEntity
{
   public CostScheduleItemDescriptionChangedMessage() : base(Guid.Empty, Guid.Empty)
   {
   }

   public CostScheduleItemDescriptionChangedMessage(Guid projectId, Guid costScheduleItemId, string description) :
      base(projectId, costScheduleItemId)
   {
      Description = description;
   }

   /// <summary>
   /// Chains to the three-argument constructor for project, item and description, then records the
   /// client id on the base.
   /// </summary>
   public CostScheduleItemDescriptionChangedMessage(
      Guid projectId,
      int clientId,
      Guid costScheduleItemId,
      string description
   ) : this(projectId, costScheduleItemId, description)
   {
      ClientId = clientId;
   }

   [DataMember]
   [ProtoMember(1)]
   public string Description { get; set; }
}
