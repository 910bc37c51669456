/*
 * Supplies the base lump-sum distribution class with per-item working values taken from the
 * selected subcontractor's totals, keyed by item id.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Client.HelperServices.SubcontractorComparison
{
    public sealed class SubcontractorSubcontractTotalProportionDistributionLumpSumValueStrategy : SubcontractorProportionDistributionLumpSumValueBase
    {
        protected override Dictionary<Guid, decimal?> GetWorkingValues(IDistributeLumpSumValueSubcontractorInformationContext selectedSubcontractor, IDistributeLumpSumValueContext context)
        {
            // Totals for items missing from the context's item details are dropped, so only items
            // the context knows get a value; null totals are kept as they are.
            return selectedSubcontractor.SubcontractorTotalsByItemId
                .Where(i => context.SubcontractorItemDetailsById.ContainsKey(i.Key))
                .ToDictionaryWithCapacity(k => k.Key, v => v.Value);
        }

        /// <summary>
        /// Identifies this strategy by the subcontract-total option of the distribution methods.
        /// </summary>
        public override DistributeLumpSumMethods DistributeMethod => DistributeLumpSumMethods.ProportionBySubcontractTotal;
    }
}
