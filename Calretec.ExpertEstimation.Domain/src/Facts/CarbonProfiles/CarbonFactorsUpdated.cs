/*
 * Immutable fact for updated carbon factors in a project. It carries the factors, a HasFactors
 * flag, a map from grouping key to factor id, and whether the grouping changed.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.CarbonProfiles
{
    public sealed class CarbonFactorsUpdated : ProjectRelatedFact
    {
        public CarbonFactorsUpdated(Guid projectId, ICarbonFactor[] factors,
            bool hasFactors, Dictionary<string, Guid> factorIdByGrouping, bool factorGroupingChanged) : base(projectId)
        {
            Factors = factors;
            // HasFactors comes from the caller and is not derived from Factors.
            HasFactors = hasFactors;
            // The dictionary is stored by reference, so later changes the caller makes to it show
            // through this property.
            FactorIdByGrouping = factorIdByGrouping;
            FactorGroupingChanged = factorGroupingChanged;
        }
        
        public ICarbonFactor[] Factors { get;}
        public bool HasFactors { get; }
        public Dictionary<string, Guid> FactorIdByGrouping { get;  }
        public bool FactorGroupingChanged { get; }
    }
}
