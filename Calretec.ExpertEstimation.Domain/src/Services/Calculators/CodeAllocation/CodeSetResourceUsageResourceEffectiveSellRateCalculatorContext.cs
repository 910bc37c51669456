/*
 * Bundles the sell rate mode with four lookups that the sell rate calculator reads: resources and
 * their calculation results, each keyed by name and by id. The constructor only stores the
 * references it is given, so the calculator works on the caller's own dictionaries.
 */
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocation
{
    public class CodeSetResourceUsageResourceEffectiveSellRateCalculatorContext
    {
        public CodeSetResourceUsageResourceEffectiveSellRateCalculatorContext(CalculateResourceSellRateMode projectSellRateMode, IDictionary<string, IUpdatableResource> resourcesByName, IDictionary<Guid, IUpdatableResource> resourcesById, IDictionary<string, IResourceCalculationResult> resourceResultsByName, IDictionary<Guid, IResourceCalculationResultSummary> resourceResultsById)
        {
            ProjectSellRateMode = projectSellRateMode;
            ResourcesByName = resourcesByName;
            ResourcesById = resourcesById;
            ResourceResultsByName = resourceResultsByName;
            ResourceResultsById = resourceResultsById;
        }

        /// <summary>
        /// SellRatesOnResources makes the calculator recalculate every resource's rate and ignore
        /// preset sell rates; any other mode keeps preset rates as they are.
        /// </summary>
        public CalculateResourceSellRateMode ProjectSellRateMode;
        /// <summary>
        /// The calculator indexes this directly by every resource id it puts in its results, so
        /// each of those ids must be present.
        /// </summary>
        public IDictionary<Guid, IResourceCalculationResultSummary> ResourceResultsById;
        public IDictionary<string, IResourceCalculationResult> ResourceResultsByName;
        public IDictionary<Guid, IUpdatableResource> ResourcesById;
        public IDictionary<string, IUpdatableResource> ResourcesByName;
    }
}
