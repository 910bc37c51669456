/*
 * A function signature, held as an ordered list of SignaturePartDto pieces. Both serializers keep
 * list order, so the parts come back in the order they were added.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.FunctionMetadata
{
    [Serializable]
    [ProtoContract]
    [DataContract]
    public class SignatureDto
    {
        [DataMember, ProtoMember(1)]
        public List<SignaturePartDto> Parts { get; set; } = new List<SignaturePartDto>();
    }
}
