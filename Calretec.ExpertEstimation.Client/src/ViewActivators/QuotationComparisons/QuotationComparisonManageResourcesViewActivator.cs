/*
 * Looks up a quotation comparison by the id in the activation context and passes it to the view
 * request for the comparison resources view model, as its only named parameter. An unknown id
 * stops activation with an exception.
 */
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.Quotation.QuotationResources;
using Calretec.ExpertEstimation.Client.Views;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Exceptions;
using Calretec.ExpertEstimation.Exceptions.QuotationComparison;

namespace Calretec.ExpertEstimation.Client.ViewActivators.QuotationComparisons
{
    public class QuotationComparisonManageResourcesViewActivator : ContextualViewActivator<QuotationComparisonManageResourcesActivationContext, QuotationComparisonResourcesViewModel>
    {
        /// <summary>
        /// Looks up comparison data models by id on each activation.
        /// </summary>
        private readonly IQuotationComparisonProvider _quotationComparisonProvider;

        public QuotationComparisonManageResourcesViewActivator(IClientEventBroker clientEventBroker, 
                                                               IQuotationComparisonProvider quotationComparisonProvider) 
            : base(clientEventBroker)
        {
            _quotationComparisonProvider = quotationComparisonProvider;
        }

        protected override ViewRequestParameter[] CreateParameters(QuotationComparisonManageResourcesActivationContext context)
        {
            // TryGetComparison signals failure through its return value. A missing comparison
            // becomes a QuotationComparisonNotFoundException carrying the requested id, so no
            // parameters are built.
            if (_quotationComparisonProvider.TryGetComparison(context.QuotationComparisonId, out var quotationComparisonDataModel) == false)
            {
                throw new QuotationComparisonNotFoundException(context.QuotationComparisonId);
            }

            // The parameter is keyed by this string name, while the quote activator passes the
            // same kind of model under "quotationComparison".
            return new[]
            {
                new ViewRequestParameter("quotationComparisonDataModel", quotationComparisonDataModel),
            };
        }
    }
}
