/*
 * Builds the view request parameters for one quoter within a quotation comparison. The comparison
 * is fetched from the provider by the context's comparison id, and the quoter is then picked from
 * its quoter list by the context's quoter id. Both are passed on as named parameters, and if
 * either lookup fails an exception is thrown before anything is returned.
 */
using System.Linq;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.Quotation.QuotationComparisonQuote;
using Calretec.ExpertEstimation.Client.Views;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Exceptions;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Exceptions.QuotationComparison;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.ViewActivators.QuotationComparisons
{
    public class QuotationComparisonQuoteViewActivator : ContextualViewActivator<QuotationComparisonQuoteActivationContext, QuotationComparisonQuoteViewModel>
    {
        private readonly IQuotationComparisonProvider _quotationComparisonProvider;

        public QuotationComparisonQuoteViewActivator(IClientEventBroker clientEventBroker, 
                                                     IQuotationComparisonProvider quotationComparisonProvider) 
            : base(clientEventBroker)
        {
            _quotationComparisonProvider = quotationComparisonProvider;
        }

        protected override ViewRequestParameter[] CreateParameters(QuotationComparisonQuoteActivationContext context)
        {
            // A missing comparison raises the comparison-specific exception, while a missing
            // quoter below raises a plain ExpertEstimationException.
            if (_quotationComparisonProvider.TryGetComparison(context.QuotationComparisonId, out var quotationComparisonDataModel) == false)
            {
                throw new QuotationComparisonNotFoundException(context.QuotationComparisonId);
            }

            // SingleOrDefault yields null when no quoter matches, which is handled below. It
            // throws InvalidOperationException if two quoters share the id. With quoters 1, 2 and
            // 3 and QuoterId 4, the result is null.
            var quoter = quotationComparisonDataModel.QuoterList.Quoters.SingleOrDefault(i => i.Id == context.QuoterId);
            if(quoter is null)
            {
                // The message reports only the quoter id, not the comparison that was searched.
                throw new ExpertEstimationException("Quotation Comparison Quoter does not exist [Id: '{0}']".FormatWith(context.QuoterId));
            }
                
            // The whole comparison goes along with the chosen quoter, so the view gets the quoter
            // together with the comparison it belongs to.
            return new[]
            {
                new ViewRequestParameter("quotationComparison", quotationComparisonDataModel),
                new ViewRequestParameter("quotationComparisonQuoterDataModel", quoter),
            };
        }
    }
}
