/*
 * Reports, for a project, whether a spread has been performed, and can also carry the spreading
 * results DTO. The constructor sets only the flag, so Results must be assigned separately.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Spread;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages
{
    [ProtoContract]
    [DataContract]
    public sealed class SpreadChangedMessage : ProjectScopedMessage
    {
        public SpreadChangedMessage() : base(Guid.Empty)
        {
            ;
        }

        public SpreadChangedMessage(Guid projectId, bool hasSpreadBeenPerformed) : base(projectId)
        {
            HasSpreadBeenPerformed = hasSpreadBeenPerformed;
        }

        [DataMember]
        [ProtoMember(1)]
        public bool HasSpreadBeenPerformed { get; private set; }

        /// <summary>
        /// Stays null unless assigned after construction.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public SpreadingResultsDto Results { get; set; }
    }
}
