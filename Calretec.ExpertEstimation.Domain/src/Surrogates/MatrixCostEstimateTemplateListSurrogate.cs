/*
 * Carries a matrix's cost estimate templates through protobuf serialization and converts them to
 * and from the domain MatrixCostEstimateTemplateList. MatrixId and LockId are copied as they are,
 * null maps to null, and each template is converted by MatrixCostEstimateTemplateSurrogate into a
 * newly built list.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixCostEstimateTemplates;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class MatrixCostEstimateTemplateListSurrogate
    {
        [ProtoMember(1)] public Guid MatrixId { get; }
        [ProtoMember(2)] public Guid LockId { get; }

        [ProtoMember(3)] public List<MatrixCostEstimateTemplateSurrogate> Items { get; }

        public MatrixCostEstimateTemplateListSurrogate()
        {
            // The serializer fills the get-only Items in place, so a message with no templates
            // leaves an empty list here instead of null, which the Select in the conversion back
            // needs.
            Items = new List<MatrixCostEstimateTemplateSurrogate>();
        }

        public MatrixCostEstimateTemplateListSurrogate(Guid matrixId, Guid lockId,
            List<MatrixCostEstimateTemplateSurrogate> items)
        {
            MatrixId = matrixId;
            LockId = lockId;

            // The constructor stores the list it is given as it is.
            Items = items;
        }

        public static implicit operator MatrixCostEstimateTemplateListSurrogate(MatrixCostEstimateTemplateList value) =>
            value == null
                ? null
                : new MatrixCostEstimateTemplateListSurrogate(value.MatrixId, value.LockId,
                    value.Items.Select(i => (MatrixCostEstimateTemplateSurrogate)i).ToList());

        public static implicit operator MatrixCostEstimateTemplateList(MatrixCostEstimateTemplateListSurrogate value) =>
            value == null
                ? null
                : new MatrixCostEstimateTemplateList(value.MatrixId,
                    value.LockId,
                    value.Items.Select(i => (MatrixCostEstimateTemplate)i).ToList());
    }
}
