using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.GlobalDefines;

/// <summary>
/// Carries the global defines just added, with the version of the list they were added to.
/// </summary>
[DataContract]
[ProtoContract]
public sealed class GlobalDefinesAddedMessage
   : ProjectScopedMessage
{
   [DataMember]
   [ProtoMember(1)]
   public int Version { get; set; }

   [DataMember]
   [ProtoMember(2, OverwriteList = true)]
   public List<GlobalDefineDto> AddedDefines { get; set; } = new List<GlobalDefineDto>();

   public GlobalDefinesAddedMessage() : base(Guid.Empty)
   {
   }

   public GlobalDefinesAddedMessage(Guid projectId, int version, GlobalDefineDto[] added) : base(projectId)
   {
      Version = version;
      AddedDefines = added?.ToList() ?? new List<GlobalDefineDto>();
   }
}
