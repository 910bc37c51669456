/*
 * Tells a project's listeners whether any direct cost schedule items remain, using a single flag
 * set by the constructor.
 */
using System;
using ProtoBuf;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Calretec.ExpertEstimation.WebServices.Messages.DirectCostSchedule;

[DataContract]
[ProtoContract]
public sealed class DirectCostScheduleCountChangedMessage
   : ProjectScopedMessage
{
   public DirectCostScheduleCountChangedMessage() : base(Guid.Empty)
   {
   }

   /// <summary>
   /// The flag has a private setter, so after construction only a serializer changes it.
   /// </summary>
   public DirectCostScheduleCountChangedMessage(Guid projectId, bool hasScheduleItems) : base(projectId)
   {
      HasScheduleItems = hasScheduleItems;
   }

   /// <summary>
   /// Indicates whether the project has any Direct Cost Schedule items.
   /// </summary>
   [DataMember]
   [ProtoMember(1)]
   public bool HasScheduleItems { get; private set; }
}
