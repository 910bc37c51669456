/*
 * Metadata for a function token: an optional SignatureDto and an ordered list of ParameterDto
 * entries, added to the inherited Name and Description.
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
    public class FunctionTokenMetadataDto : FormulaTokenMetadataDto
    {
        [DataMember, ProtoMember(1)]
        public SignatureDto? Signature { get; set; }

        /// <summary>
        /// Starts as an empty list, so a function built with no parameters has zero entries instead
        /// of null.
        /// </summary>
        [DataMember, ProtoMember(2)]
        public List<ParameterDto> Parameters { get; set; } = new List<ParameterDto>();
    }
}
