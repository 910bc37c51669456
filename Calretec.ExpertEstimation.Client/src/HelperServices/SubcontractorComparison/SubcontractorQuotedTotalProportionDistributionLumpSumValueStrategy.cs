/*
 * Weights the lump sum by the selected subcontractor's quoted totals. Only items present in the
 * context's item map are kept, so the base class's total covers just the items being distributed
 * to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.HelperServices.SubcontractorComparison;

public sealed class SubcontractorQuotedTotalProportionDistributionLumpSumValueStrategy : SubcontractorProportionDistributionLumpSumValueBase
{
    protected override Dictionary<Guid, decimal?> GetWorkingValues(
        IDistributeLumpSumValueSubcontractorInformationContext selectedSubcontractor,
        IDistributeLumpSumValueContext context)
    {
        // A self-performing subcontractor has only null quoted totals, so the base class stops
        // without changing anything.
        return selectedSubcontractor.QuotedTotalsByItemId
            .Where(i => context.SubcontractorItemDetailsById.ContainsKey(i.Key))
            .ToDictionary(k => k.Key, v => v.Value);
    }

    public override DistributeLumpSumMethods DistributeMethod => DistributeLumpSumMethods.SubcontractorQuotedTotalProportion;
}
