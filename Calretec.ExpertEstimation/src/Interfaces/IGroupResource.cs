/*
 * Resource that owns an updatable cost estimate, with a base quantity, a duration type and
 * nullable duration, child resource ids and a prorata eligibility check.
 */
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface IGroupResource : IResource, IReferenceUserDefinedColumns, IResourceForAccumulatingUsage, IShard
    {
        decimal BaseQuantity { get; }
        IUpdatableCostEstimate CostEstimate { get; }
        bool HasChildResources { get; }
        List<Guid> GetChildResourceIds();
        bool GetIsEligibleForProrata();
        DurationPeriodLength DurationType { get; }
        decimal? Duration { get; }
    }
}
