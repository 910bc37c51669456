/*
 * Holds the Name and Description shared by all formula tokens. protobuf-net writes a
 * DefineTokenMetadataDto or a FunctionTokenMetadataDto as this base message plus a nested subtype
 * field, so a value typed as the base keeps its concrete type.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.FunctionMetadata
{
    [Serializable]
    [ProtoContract]
    [ProtoInclude(1, typeof(DefineTokenMetadataDto))]
    [ProtoInclude(2, typeof(FunctionTokenMetadataDto))]
    [DataContract]
    public class FormulaTokenMetadataDto : IHaveAName
    {
        /// <summary>
        /// Base tags start at 100 because the ProtoInclude tags 1 and 2 share this type's number
        /// space.
        /// </summary>
        [DataMember, ProtoMember(100)]
        public string Name { get; set; }

        [DataMember, ProtoMember(101)]
        public string Description { get; set; }
    }
}
