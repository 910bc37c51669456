/*
 * Carries a code set id and a Guid-to-Guid map. It neither derives from UpdateCodeRequest nor
 * implements IRequest.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Code
{
    [ProtoContract]
    [DataContract]
    public class UpdateCodeParentsIdRequestDto
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid CodeSetId { get; set; }

        /// <summary>
        /// Dictionary keys are unique, so each key Guid maps to exactly one value Guid per message.
        /// </summary>
        [ProtoMember(2)]
        [DataMember]
        public Dictionary<Guid, Guid> ParentMapping { get; set; } = new Dictionary<Guid, Guid>();
    }
}
