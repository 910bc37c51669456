/*
 * Batches global define changes for a project into added, removed and updated lists, each of which
 * is non-null after either constructor runs.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using ProtoBuf;
using System.Linq;

namespace Calretec.ExpertEstimation.WebServices.Messages.GlobalDefines;

[DataContract]
[ProtoContract]
public sealed class GlobalDefinesUpdatedMessage
   : ProjectScopedMessage
{
   /// <summary>
   /// All three lists use OverwriteList, so deserialization replaces the initializers' empty lists.
   /// </summary>
   [ProtoMember(1, OverwriteList = true)]
   [DataMember]
   public List<GlobalDefineDto> AddedDefines { get; set; } = new List<GlobalDefineDto>();

   [DataMember]
   [ProtoMember(2, OverwriteList = true)]
   public List<Guid> RemovedIds { get; set; } = new List<Guid>();

   [DataMember]
   [ProtoMember(3, OverwriteList = true)]
   public List<GlobalDefineDto> UpdatedDefines { get; set; } = new List<GlobalDefineDto>();

   public GlobalDefinesUpdatedMessage() : base(Guid.Empty)
   {
   }

   /// <summary>
   /// Null arrays become empty lists instead of throwing. For example, added null, removedIds
   /// holding one id and updated null give two empty lists and a one-element RemovedIds.
   /// </summary>
   public GlobalDefinesUpdatedMessage(
      Guid projectId,
      GlobalDefineDto[] added,
      Guid[] removedIds,
      GlobalDefineDto[] updated
   ) : base(projectId)
   {
      AddedDefines = added?.ToList() ?? new List<GlobalDefineDto>();
      RemovedIds = removedIds?.ToList() ?? new List<Guid>();
      UpdatedDefines = updated?.ToList() ?? new List<GlobalDefineDto>();
   }
}
