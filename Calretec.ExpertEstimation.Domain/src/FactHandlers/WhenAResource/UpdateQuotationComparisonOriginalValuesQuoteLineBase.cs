/*
 * Shared base for handlers that copy a resource's rate data into the "Original Values" quoter line
 * of the quotation comparison the resource is used in. UpdateQuoteLine walks resource → comparison
 * → quoter → quotation resource → quote line. It updates the line only when that quoter is the
 * selected quote. A missing comparison, quoter, quotation resource or line throws. A resource with
 * no comparison, or a quoter that is not selected, ends quietly.
 */
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisonQuotes;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Controller.QuotationComparisons;
using Calretec.ExpertEstimation.Exceptions.QuotationComparison;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.QuotationComparison;
using System;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource
{
	public abstract class UpdateQuotationComparisonOriginalValuesQuoteLineBase : EventHandlerBase
	{
		protected IQuotationComparisonControllerService QuotationComparisonControllerService { get; }

		protected UpdateQuotationComparisonOriginalValuesQuoteLineBase(IUnitOfWork unitOfWork, IQuotationComparisonControllerService quotationComparisonControllerService) : base(unitOfWork)
		{
			QuotationComparisonControllerService = quotationComparisonControllerService;
		}
		
		protected void UpdateQuoteLine(Guid projectId, IBaseResource baseResource)
		{
			// A null resource makes the left side null, which is not true, so both a null resource
			// and a missing QuoteComparisonId return without work.
			if (baseResource?.QuoteComparisonId.HasValue != true)
			{
				return;
			}

			// SingleOrDefault throws if more than one comparison has this id.
			var relevantQuotation = QuotationComparisonControllerService.GetForWrite(projectId, UnitOfWork).SingleOrDefault(quotationComparison => quotationComparison.Id == baseResource.QuoteComparisonId);

			if (relevantQuotation == null)
			{
				throw new QuotationComparisonNotFoundException(baseResource.QuoteComparisonId.Value);
			}

			// The quoter is found by this calvetro name; exactly one must exist, or SingleOrDefault
			// throws on duplicates.
			var originalValuesQuoter = relevantQuotation.QuoterList.Quoters.SingleOrDefault(quoter => quoter.Name == "Original Values");

			if (originalValuesQuoter == null)
			{
				throw new QuotationComparisonOriginalValuesQuoterNotFoundException(relevantQuotation.Name);
			}

			if (!originalValuesQuoter.SelectedQuote)
			{
				return;
			}

			var quotationResource = relevantQuotation.Resources.SingleOrDefault(resource => resource.ResourceId == baseResource.Id);

			if (quotationResource == null)
			{
				throw new QuotationComparisonResourceForResourceIdDoesNotExistException(relevantQuotation.Name, baseResource.Id);
			}

			var quoteLine = originalValuesQuoter.QuoteLines.SingleOrDefault(ql => ql.QuotationResourceId == quotationResource.Id);

			if (quoteLine == null)
			{
				throw new QuotationComparisonQuoteLineForResourceIdNotFoundException(quotationResource.Id, relevantQuotation.Name);
			}

			// The line takes the base rate, currency code, applied factor and tax impost from the
			// resource. QuotationComparisonQuoterLinesUpdated is raised only after this update,
			// and no early exit above raises it.
			quoteLine.UpdateLine(projectId, baseResource.BaseRate, baseResource.CurrencyCode, baseResource.AppliedFactor,
				baseResource.TaxImpost);
			
			DomainFacts.Raise(new QuotationComparisonQuoterLinesUpdated(projectId, relevantQuotation, originalValuesQuoter));
		}
	}
}
