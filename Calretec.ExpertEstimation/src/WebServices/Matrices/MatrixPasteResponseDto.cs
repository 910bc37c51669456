/*
 * Pairs a pasted id with a new item id and carries an ItemIdLookupsContext array for the matrix
 * cost estimate template mapping. The class is sealed, and the array defaults to the shared empty
 * array.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.CodeSets;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Matrices
{
    [ProtoContract]
    [DataContract]
    public sealed class MatrixPasteResponseDto

    {
        [ProtoMember(1)]
        [DataMember]
        public Guid PastedId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public Guid NewItemId { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public ItemIdLookupsContext[] MatrixCostEstimateTemplateMapping { get; set; } = Array.Empty<ItemIdLookupsContext>();
    }
}
