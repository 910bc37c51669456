/*
 * Metadata for a define token. It adds a decimal Value and a DefineType to the Name and
 * Description that it inherits from FormulaTokenMetadataDto.
 */
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.FunctionMetadata
{
    [Serializable]
    [ProtoContract]
    [DataContract]
    public class DefineTokenMetadataDto : FormulaTokenMetadataDto
    {
        /// <summary>
        /// Tags 1 and 2 are written inside the subtype's own nested message, so they cannot clash
        /// with the base type's tags.
        /// </summary>
        [DataMember, ProtoMember(1)]
        public decimal Value { get; set; }

        [DataMember, ProtoMember(2)]
        public DefineType DefineType { get; set; }
    }
}
