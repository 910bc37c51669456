/*
 * Holds the result rows of a user column analysis and a flag saying whether a spread had been
 * performed.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Analysis.UserColumn
{
    [ProtoContract]
    [DataContract]
    public class UserColumnAnalysisDto
    {
        /// <summary>
        /// Tag 2 is declared before tag 1. Protobuf tags, not declaration order, fix the wire
        /// layout.
        /// </summary>
        [ProtoMember(2)]
        [DataMember]
        public bool HasSpreadBeenPerformed { get; set; }

        [ProtoMember(1)]
        [DataMember]
        public List<UserColumnAnalysisResultDto> Results { get; set; } = new List<UserColumnAnalysisResultDto>();
    }
}
