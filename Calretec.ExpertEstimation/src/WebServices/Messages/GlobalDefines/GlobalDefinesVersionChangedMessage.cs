/*
 * Announces a new version number for a project's global defines. The main constructor sets it, and
 * the parameterless constructor leaves it at 0.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.GlobalDefines;

[DataContract]
[ProtoContract]
public sealed class GlobalDefinesVersionChangedMessage
   : ProjectScopedMessage
{
   public GlobalDefinesVersionChangedMessage() : base(Guid.Empty)
   {
   }

   public GlobalDefinesVersionChangedMessage(Guid projectId, int newVersion) : base(projectId)
   {
      NewVersion = newVersion;
   }

   [DataMember]
   [ProtoMember(1)]
   public int NewVersion { get; set; }
}
