/*
 * Holds a project's quotation comparisons and the aggregate's Version for protobuf-net, handing
 * each comparison to QuotationComparisonSurrogate. Version is restored through an object
 * initializer because it is not a constructor argument. A null aggregate gives null, and a null
 * list rebuilds as empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.QuotationComparisonAggregate;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class QuotationComparisonsSurrogate
    {
        [ProtoMember(1)]
        public Guid ProjectId { get; }

        [ProtoMember(2)]
        public List<QuotationComparisonSurrogate> Comparisons { get; }

        [ProtoMember(3)]
        public int Version { get; }

        public QuotationComparisonsSurrogate()
        {
            Comparisons = new List<QuotationComparisonSurrogate>();
        }

        public QuotationComparisonsSurrogate(Guid projectId, List<QuotationComparisonSurrogate> comparisons, int version)
        {
            ProjectId = projectId;
            Comparisons = comparisons;
            Version = version;
        }

        public static implicit operator QuotationComparisonsSurrogate(QuotationComparisons value)
        {
            // The aggregate's Id becomes ProjectId. Each comparison is cast to QuotationComparison
            // before it is converted to its surrogate.
            return value == null ? null : new QuotationComparisonsSurrogate(
                value.Id,
                value.Comparisons.Select(i => (QuotationComparisonSurrogate)(QuotationComparison)i).ToList(),
                value.Version);
        }

        public static implicit operator QuotationComparisons(QuotationComparisonsSurrogate value)
        {
            // Unlike the other aggregates here, Select has no explicit type arguments, so the list
            // passed on is a List<QuotationComparison>. A null list is read as empty.
            return value == null ? null : new QuotationComparisons(
                    value.ProjectId,
                    (value.Comparisons ?? new List<QuotationComparisonSurrogate>()).Select(i => (QuotationComparison)i).ToList())
                { Version = value.Version };
        }
    }
}
