/*
 * Holds a project's subcontractor comparison results, their last calculation time and the
 * aggregate's Version for protobuf-net. Each entry goes through
 * SubcontractorComparisonCalculationResultSurrogate. Version is not a constructor argument, so it
 * is restored through an object initializer. A null aggregate gives null, and a null Results list
 * rebuilds as empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.SubcontractorComparisonCalculationResultsAggregate;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class SubcontractorComparisonCalculationResultsSurrogate
    {
        [ProtoMember(1)]
        public Guid ProjectId { get; }

        [ProtoMember(2)]
        public List<SubcontractorComparisonCalculationResultSurrogate> Results { get; }

        [ProtoMember(3)]
        public DateTimeOffset? LastCalculated { get; }

        [ProtoMember(4)]
        public int Version { get; }

        public SubcontractorComparisonCalculationResultsSurrogate()
        {
            // Pre-created, so Results is not null on an instance built through this constructor.
            Results = new List<SubcontractorComparisonCalculationResultSurrogate>();
        }

        public SubcontractorComparisonCalculationResultsSurrogate(Guid projectId, List<SubcontractorComparisonCalculationResultSurrogate> results,
            DateTimeOffset? lastCalculated, int version)
        {
            ProjectId = projectId;
            Results = results;
            LastCalculated = lastCalculated;
            Version = version;
        }

        public static implicit operator SubcontractorComparisonCalculationResultsSurrogate(SubcontractorComparisonCalculationResults value)
        {
            // Id becomes ProjectId. Entries are first cast from their interface to the concrete
            // class, so another implementation throws InvalidCastException.
            return value == null ? null : new SubcontractorComparisonCalculationResultsSurrogate(
                value.Id,
                value.Results.Select(i => (SubcontractorComparisonCalculationResultSurrogate)(SubcontractorComparisonCalculationResult)i).ToList(),
                value.LastCalculated,
                value.Version);
        }

        public static implicit operator SubcontractorComparisonCalculationResults(SubcontractorComparisonCalculationResultsSurrogate value)
        {
            // This entity's constructor takes the results before lastCalculated, the reverse of
            // QuotationComparisonCalculationResults. Keep that in mind when copying code between
            // the two operators.
            return value == null ? null : new SubcontractorComparisonCalculationResults(
                    value.ProjectId,
                    (value.Results ?? new List<SubcontractorComparisonCalculationResultSurrogate>())
                        .Select<SubcontractorComparisonCalculationResultSurrogate, ISubcontractorComparisonCalculationResult>(i => (SubcontractorComparisonCalculationResult)i)
                        .ToList(),
                    value.LastCalculated)
                { Version = value.Version };
        }
    }
}
