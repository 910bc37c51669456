using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.SubcontractorComparisons.ComparisonDetails
{
    /// <summary>
    /// Asks the independent cost estimate screen of the scope which comparison, independent
    /// estimate and subcontractor it shows.
    /// </summary>
    public class GetSubcontractorComparisonIndependentCostEstimateDetailsClientRequest : ScopedClientRequestBase
    {
        public GetSubcontractorComparisonIndependentCostEstimateDetailsClientRequest(Guid scopeId) : base(scopeId)
        {
        }

        public Guid SubcontractorComparisonId { get; set; }

        public Guid IndependentCostEstimateId { get; set; }

        public Guid SubcontractorId { get; set; }
    }
}
