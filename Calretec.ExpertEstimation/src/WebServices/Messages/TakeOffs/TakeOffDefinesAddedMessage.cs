/*
 * Carries the global define DTOs added to a project's take-offs, as a list under protobuf tag 1.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.TakeOffs
{
    [ProtoContract]
    [DataContract]
    public sealed class TakeOffDefinesAddedMessage : ProjectScopedMessage
    {
        // Required for serialization
        public TakeOffDefinesAddedMessage() : base(Guid.Empty)
        {
            ;
        }

        /// <summary>
        /// Keeps the given list reference; passing null replaces the empty default.
        /// </summary>
        public TakeOffDefinesAddedMessage(Guid projectId, List<GlobalDefineDto> addedTakeOffDefines) : base(projectId)
        {
            AddedTakeOffDefines = addedTakeOffDefines;
        }

        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public List<GlobalDefineDto> AddedTakeOffDefines { get; set; } = new List<GlobalDefineDto>();
    }
}
