using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.SubcontractorComparisons.SubcontractorDetails
{
    /// <summary>
    /// Asks the subcontractor item screen of the scope which subcontractor, item and comparison it
    /// shows.
    /// </summary>
    public class GetSubcontractorIdsClientRequest : ScopedClientRequestBase
    {
        public GetSubcontractorIdsClientRequest(Guid scopeId) : base(scopeId)
        {
        }

        public Guid SubcontractorId { get; set; }

        public Guid SubcontractorItemId { get; set; }

        public Guid SubcontractorComparisonId { get; set; }
    }
}
