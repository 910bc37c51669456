/*
 * Copies a quoter inside a quotation comparison. The comparison is loaded for writing through the
 * unit of work, and the source quoter is found in it. A copy is added with a unique name, and its
 * factor, proportioning flag, quote lines and independent cost estimate are copied. A
 * QuotationComparisonQuotersAdded fact is then raised and the new quoter is returned as a DTO. A
 * comparison or quoter that cannot be found raises a specific not-found exception before anything
 * changes.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Controller.QuotationComparisons;
using Calretec.ExpertEstimation.Exceptions.QuotationComparison;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CostEstimates;
using Calretec.ExpertEstimation.WebServices.QuotationComparison;
using Calretec.ExpertEstimation.Domain.Translation.QuotationComparisons;

namespace Calretec.ExpertEstimation.Domain.Services.Creation
{
    public sealed class QuotationCloningDomainService : DomainServiceThatWritesAggregates, IQuotationCloningDomainService
    {
        private readonly IQuotationComparisonControllerService _comparisonControllerService;

        public QuotationCloningDomainService(
            IUnitOfWork unitOfWork,
            IQuotationComparisonControllerService comparisonControllerService) : base(unitOfWork)
        {
            _comparisonControllerService = comparisonControllerService;
        }

        /// <summary>
        /// Every lookup and check happens before the first change, so either exception leaves the
        /// comparison untouched.
        /// </summary>
        public CloneQuoterResponse CloneQuoter(
            System.Guid projectId,
            System.Guid quotationComparisonId,
            System.Guid quoterToCloneId)
        {
            var comparison =
                _comparisonControllerService
                    .GetForWrite(projectId, UnitOfWork)
                    .FirstOrDefault(i => i.Id == quotationComparisonId);

            if (comparison == null)
            {
                throw new QuotationComparisonNotFoundException(quotationComparisonId);
            }

            var quoterToClone = comparison
                .QuoterList
                .Quoters
                .FirstOrDefault(q => q.Id == quoterToCloneId);

            if (quoterToClone == null)
            {
                throw new QuotationComparisonQuoterNotFoundException(quoterToCloneId, comparison.Name);
            }

            // The name is made unique against all current quoter names, ignoring case under the
            // current culture, using the " ({0})" suffix format. A null source name is treated as
            // empty. The list is read before the new quoter is added, so its own name is not
            // counted.
            var existingQuoterNames = comparison.QuoterList.Quoters.Select(i => i.Name);
            var newName =
                (quoterToClone.Name ?? "")
                .ToUniqueString(existingQuoterNames, System.StringComparison.CurrentCultureIgnoreCase, " ({0})");

            // The quoter returned here is already in the comparison's quoter list. All later steps
            // change that instance in place.
            var newQuoter = comparison.QuoterList.AddClonedQuoter(newName, quoterToClone.Notes);

            var newQuoterId = newQuoter.Id;

            // The factor is copied with the project and comparison ids that were used to find the
            // source.
            newQuoter.UpdateFactor(projectId, quotationComparisonId, quoterToClone.QuoterFactor);
            newQuoter.SetAutomaticPortioned(quoterToClone.AutomaticProportioning);

            foreach (var line in quoterToClone.QuoteLines)
            {
                // A line owned by the source quoter is moved to the new quoter's id. A line naming
                // another quoter keeps that id. For example, a line whose QuoterId equals
                // quoterToCloneId is inserted with newQuoterId.
                var quoterId = line.QuoterId == quoterToClone.Id ? newQuoterId : line.QuoterId;
                newQuoter.ReinsertLine(
                    line.QuotationResourceId,
                    line.QuotersRate,
                    line.CurrencyCode,
                    line.Factor,
                    line.TaxImpost,
                    line.Comments,
                    line.PercentageAllocated,
                    quoterId,
                    line.QuantityFactor,
                    line.OriginalRateAdjustment,
                    line.OriginalSupplier,
                    line.OriginalResourceState);
            }

            // The independent cost estimate is copied last, after the quote lines, onto the
            // estimate the new quoter already holds.
            CloneIndependentCostEstimate(newQuoter.IndependentCostEstimate, quoterToClone.IndependentCostEstimate);

            // The fact lists only the newly added quoter.
            DomainFacts.Raise(
                new QuotationComparisonQuotersAdded(
                    projectId,
                    quotationComparisonId,
                    new[] { newQuoter }));

            // The DTO is built from the new quoter, passing null as the second translation
            // argument.
            return new CloneQuoterResponse(QuotationComparisonQuoterTranslation.ToDto(newQuoter, null));
        }

        /// <summary>
        /// Sets the target's mode before inserting any line. Lines are then inserted in the
        /// source's enumeration order, keeping each source line's Id, LineNumber and other values.
        /// </summary>
        private void CloneIndependentCostEstimate(
            ICostEstimateDomainModel targetEstimate,
            ICostEstimateDomainModel sourceEstimate)
        {
            targetEstimate.SetMode(sourceEstimate.Mode);
            sourceEstimate.Lines.ForEach(
                line =>
                    {
                        // A new line object is built for each source line, so the target estimate
                        // does not hold the source's line instances.
                        var clonedLine = new Models.CostEstimates.CostEstimateLineDomainModel(
                            line.Id,
                            line.LineNumber,
                            line.Description,
                            line.Formula,
                            line.EnteredQuantity,
                            line.EnteredProduction,
                            line.EnteredNumber,
                            line.ResourceId,
                            line.IsExcluded,
                            line.IsEligibleForProrata,
                            line.MatrixItemIdentifier,
                            line.Highlight,
                            line.IsBold,
                            line.IsItalics,
                            line.IsUnderlined,
                            line.Tags);
                        targetEstimate.InsertLine(clonedLine);
                    });
        }
    }
}
