using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.QuotationComparisons.Details
{
    /// <summary>
    /// Asks the quotation comparison screen of the scope how many resource lines it holds.
    /// </summary>
    public class GetQuotationComparisonResourceCountClientRequest : ScopedClientRequestBase
    {
        public GetQuotationComparisonResourceCountClientRequest(Guid scopeId) : base(scopeId)
        {
        }

        public int Count { get; set; }
    }
}
