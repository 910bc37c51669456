/*
 * Holds the inputs for spreading one lump-sum value over subcontractor items: the amount, the
 * distribution method, per-item details keyed by Guid, per-subcontractor contexts and whether
 * totals are replaced.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.Client.ViewModels.SubcontractorComparison.SubcontractorDetails;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Client.HelperServices.SubcontractorComparison
{
    public interface IDistributeLumpSumValueContext
    {
        IDictionary<Guid, LumpSumDistributionModel> SubcontractorItemDetailsById { get; }
        decimal LumpSumValue { get; }
        bool ReplaceTotals { get; }
        List<IDistributeLumpSumValueSubcontractorInformationContext> SubcontractorInformationContexts { get; }
        /// <summary>
        /// Nullable, so a context may carry no selected subcontractor.
        /// </summary>
        Guid? SelectedSubcontractorId { get; }
        DistributeLumpSumMethods DistributeLumpSumMethod { get; }

    }
}
