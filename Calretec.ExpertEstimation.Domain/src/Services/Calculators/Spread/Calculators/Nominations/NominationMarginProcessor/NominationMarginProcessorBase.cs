/*
 * Base class for nomination margin processors. Each subclass reports its processor type and
 * processes one nomination context. Subclasses share a helper that splits an amount across
 * resource types by given fractions.
 */
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Nominations;
using Calretec.ExpertEstimation.Enums;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Nominations.NominationMarginProcessor
{
    public abstract class NominationMarginProcessorBase : INominationMarginProcessor
    {
        public abstract void Process(ISpreadNominationCalculationContext nominationContext, ISpreadCalculatorContext context);

        public abstract SpreadNominationMarginProcessorType MarginProcessorType { get; }

        /// <summary>
        /// The result has the same resource-type keys as the quotas, with each value equal to the
        /// amount times its quota. Quotas of 0.25 and 0.75 with 80 give 20 and 60, and a null quota
        /// gives a null value.
        /// </summary>
        protected IDictionary<ResourceType, decimal?> CalculateValuePerResourceType(IDictionary<ResourceType, decimal?> resourceQuotas, decimal allocatedSpreadAmount)
        {
            return resourceQuotas.ToDictionary(r => r.Key,
                                               v => allocatedSpreadAmount * v.Value);
        }
    }
}
