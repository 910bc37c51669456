/*
 * Distributes a lump sum according to a context. From the selected detail items and a comparison
 * model, it also builds a list of per-subcontractor information contexts.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Client.ViewModels.SubcontractorComparison.SubcontractorDetails;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.SubcontractorComparison;

namespace Calretec.ExpertEstimation.Client.HelperServices.SubcontractorComparison
{
    public interface IDistributeLumpSumValueHelperService : IHelperService
    {
        void DistributeLumpSum(IDistributeLumpSumValueContext context);
        List<IDistributeLumpSumValueSubcontractorInformationContext> GenerateSubcontractorInformationContexts(SubcontractorDetailsItemViewModel[] selectedItems, SubcontractorComparisonDataModel subcontractComparisonId);
    }
}
