/*
 * Two scoped requests for quotation comparison. The first carries a settable quotation comparison
 * data model that is null until assigned. The second carries an array of quote line view models.
 */
using Calretec.ExpertEstimation.Client.ViewModels.Quotation.QuotationComparisonQuote;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.QuotationComparison;
using System;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.QuotationComparisonDetails
{
    public class GetQuotationComparisonClientRequest : ScopedClientRequestBase
    {
        public GetQuotationComparisonClientRequest(Guid scopeId) : base(scopeId)
        {

        }

        public QuotationComparisonDataModel Model { get; set; }
    }

    public class GetQuoteLineViewModelsRequest : ScopedClientRequestBase
    {
        /// <summary>
        /// Starts as the shared empty array rather than null, so a reader can enumerate it even if
        /// nothing was set.
        /// </summary>
        public QuoteLineViewModel[] QuoteLines { get; set; } = Array.Empty<QuoteLineViewModel>();
        public GetQuoteLineViewModelsRequest(Guid lockScope) : base(lockScope)
        {
        }
    }
}
