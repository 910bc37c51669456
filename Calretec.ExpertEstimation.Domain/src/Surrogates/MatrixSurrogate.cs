/*
 * Converts a matrix to a protobuf-net contract and back: its descriptive fields plus four
 * sub-lists of defines, attributes, cost estimate templates and items. Each sub-list has its own
 * surrogate type, and the conversions here depend on implicit operators between each list class
 * and its surrogate. Both operators map null to null. The parameterless constructor sets no
 * defaults, so a message lacking a sub-list leaves that member null.
 */
using System;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixAttributes;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixCostEstimateTemplates;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixDefines;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixItems;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class MatrixSurrogate
    {
        [ProtoMember(1)]
        public Guid Id { get; }

        [ProtoMember(2)]
        public string Name { get; }

        [ProtoMember(3)]
        public string Description { get; }

        [ProtoMember(4)]
        public string Unit { get; }

        [ProtoMember(5)]
        public decimal DefaultQuantity { get; }

        /// <summary>
        /// The four sub-lists are nested messages under tags 6 to 9. Those tags must keep their
        /// meaning for stored matrices to read back into the right list.
        /// </summary>
        [ProtoMember(6)]
        public MatrixDefineListSurrogate MatrixDefineList { get; }

        [ProtoMember(7)]
        public MatrixAttributeListSurrogate MatrixAttributeList { get; }

        [ProtoMember(8)]
        public MatrixCostEstimateTemplateListSurrogate MatrixCostEstimateTemplateList { get; }

        [ProtoMember(9)]
        public MatrixItemListSurrogate MatrixItemList { get; }

        /// <summary>
        /// Parameterless constructor for deserialization. It leaves all four sub-lists null until
        /// the message fills them.
        /// </summary>
        public MatrixSurrogate()
        {
        }

        public MatrixSurrogate(Guid id, string name, string description, string unit, decimal defaultQuantity,
            MatrixDefineListSurrogate matrixDefineList, MatrixAttributeListSurrogate matrixAttributeList,
            MatrixCostEstimateTemplateListSurrogate matrixCostEstimateTemplateList, MatrixItemListSurrogate matrixItemList)
        {
            Id = id;
            Name = name;
            Description = description;
            Unit = unit;
            DefaultQuantity = defaultQuantity;
            MatrixDefineList = matrixDefineList;
            MatrixAttributeList = matrixAttributeList;
            MatrixCostEstimateTemplateList = matrixCostEstimateTemplateList;
            MatrixItemList = matrixItemList;
        }

        public static implicit operator MatrixSurrogate(Matrix value)
        {
            // Each sub-list is cast to its concrete list class, so that the conversion to the
            // matching list surrogate is the one applied. The scalar fields are copied unchanged.
            return value == null ? null : new MatrixSurrogate(
                value.Id,
                value.Name,
                value.Description,
                value.Unit,
                value.DefaultQuantity,
                (MatrixDefineList)value.MatrixDefineList,
                (MatrixAttributeList)value.MatrixAttributeList,
                (MatrixCostEstimateTemplateList)value.MatrixCostEstimateTemplateList,
                (MatrixItemList)value.MatrixItemList);
        }

        /// <summary>
        /// The constructor gives the matrix a new id, so the stored one is put back afterwards;
        /// the lists keep the matrix id they were stored with.
        /// </summary>
        public static implicit operator Matrix(MatrixSurrogate value)
        {
            // The sub-list surrogates convert implicitly to the list types the constructor takes.
            // No empty default is supplied here for a sub-list the message lacked.
            return value == null ? null : new Matrix(
                    value.Name,
                    value.Description,
                    value.Unit,
                    value.DefaultQuantity,
                    value.MatrixDefineList,
                    value.MatrixAttributeList,
                    value.MatrixCostEstimateTemplateList,
                    value.MatrixItemList)
                { Id = value.Id };
        }
    }
}
