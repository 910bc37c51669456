/*
 * Creates and restores quotation comparisons and their quoters for a project. Every public method
 * first loads the project's comparisons for writing through the controller service, using the
 * shared unit of work, and then changes or adds to that collection. Creating a quoter, or
 * reinserting quoters from supplied models, rebuilds their quote lines and independent cost
 * estimates and raises a QuotationComparisonQuotersAdded fact. Reinserting whole comparisons also
 * marks matching resources in the project's resource schedule with the comparison id. Results come
 * back as DTOs or as responses listing the affected ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Helpers.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Models.CostEstimates;
using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Controller.QuotationComparisons;
using Calretec.ExpertEstimation.Dtos.Quotations;
using Calretec.ExpertEstimation.Exceptions.QuotationComparison;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CostEstimates;
using Calretec.ExpertEstimation.ReInsert;
using Calretec.ExpertEstimation.WebServices.QuotationComparison;
using Calretec.ExpertEstimation.Domain.Translation.QuotationComparisons;

namespace Calretec.ExpertEstimation.Domain.Services.Creation
{
    public class QuotationComparisonCreateDomainService : DomainServiceThatWritesAggregates, IQuotationComparisonCreateDomainService
    {
        /// <summary>
        /// Used only when whole comparisons are reinserted, to reach the resources that must point
        /// back to them.
        /// </summary>
        private readonly IResourceScheduleRepository _resourceRepository;
        private readonly IProjectPropertiesDomainService _projectPropertiesDomainService;
        /// <summary>
        /// Each method calls GetForWrite on this service before it adds or changes comparisons for
        /// the same project.
        /// </summary>
        private readonly IQuotationComparisonControllerService _comparisonControllerService;

        public QuotationComparisonCreateDomainService(IUnitOfWork unitOfWork,
                                                      IResourceScheduleRepository resourceRepository,
                                                      IProjectPropertiesDomainService projectPropertiesDomainService,
                                                      IQuotationComparisonControllerService comparisonControllerService) : base(unitOfWork)
        {
            _resourceRepository = resourceRepository;
            _projectPropertiesDomainService = projectPropertiesDomainService;
            _comparisonControllerService = comparisonControllerService;
        }

        public QuotationComparisonDto CreateComparison(Guid projectId)
        {
            var existingComparisons = _comparisonControllerService.GetForWrite(projectId, UnitOfWork);
            // The helper receives the comparisons already loaded for the project. The new
            // comparison is then added through the controller service, and its DTO is returned.
            var quotationComparison = QuotationComparisonHelpers.CreateNewComparison(existingComparisons);
            _comparisonControllerService.Add(projectId, quotationComparison);
            return QuotationComparisonTranslation.ToDto(quotationComparison);
        }

        public AddQuoterResponse CreateQuoter(Guid projectId, Guid quoteComparisonId)
        {
            var existingComparisons = _comparisonControllerService.GetForWrite(projectId, UnitOfWork);
            // An unknown comparison id ends the call with QuotationComparisonNotFoundException,
            // before any quoter is added.
            var comparison = existingComparisons.FirstOrDefault(i => i.Id == quoteComparisonId);
            if (comparison is null)
            {
                throw new QuotationComparisonNotFoundException(quoteComparisonId);
            }

            var currentQuoterNames = comparison.QuoterList.Quoters.Select(i => i.Name);
            // The new name is derived from "Quoter", with the names already used on this
            // comparison passed in so the result can be made distinct from them.
            var newQuoterName = "Quoter".ToUniqueString(currentQuoterNames);
            var currency = _projectPropertiesDomainService.GetCurrencyProperties(projectId);
            var newQuoter = comparison.QuoterList.AddQuoter(newQuoterName);

            // The new quoter gets one line per resource already on the comparison, each in the
            // project's base currency. For example, a comparison with three resources gives the
            // new quoter three lines.
            comparison.Resources.ForEach(r =>
            {
                newQuoter.AddLine(r.Id, currency.ProjectBaseCurrency, newQuoter.Id);
            });

            // The fact carries a one-element array holding just the new quoter.
            DomainFacts.Raise(new QuotationComparisonQuotersAdded(projectId, quoteComparisonId, new[] { newQuoter }));

            var newQuoterDto = QuotationComparisonQuoterTranslation.ToDto(newQuoter);
            return new AddQuoterResponse { NewQuoter = newQuoterDto };
        }

        public ReinsertQuotersResponse ReinsertQuoters(Guid projectId, Guid quoteComparisonId,
                                                       IEnumerable<QuotationComparisonQuoterReinsertModel> reinsertModels)
        {
            var existingComparisons = _comparisonControllerService.GetForWrite(projectId, UnitOfWork);
            var quotationComparison = existingComparisons.FirstOrDefault(i => i.Id == quoteComparisonId);
            // ToArray runs every reinsertion once, before the fact is raised. Left as a lazy
            // Select, each enumeration (by the fact's handlers and by the response below) would
            // run ReInsertQuoter again.
            var reinsertedQuoters = reinsertModels
                .Select(model => ReInsertQuoter(quotationComparison, model))
                .ToArray();

            DomainFacts.Raise(new QuotationComparisonQuotersAdded(projectId, quoteComparisonId, reinsertedQuoters));

            return new ReinsertQuotersResponse
            {
                ReinsertedQuoters = reinsertedQuoters.Select(quoter => quoter.Id).ToList()
            };
        }

        private IQuotationComparisonQuoterDomainModel ReInsertQuoter(IQuotationComparisonDomainModel comparison,
                                                                     QuotationComparisonQuoterReinsertModel model)
        {
            var quoter = comparison.QuoterList.ReinsertQuoter(model.Id, model.Name, model.Notes, model.QuoterFactor);

            // The resource ids are collected into a set once per quoter, so the check for each
            // quote line is a hash lookup.
            var currentQuotationResourceIds = comparison.Resources.Select(resource => resource.Id).ToHashSet();
            model.QuoteLines.ForEach(line =>
            {
                // Lines for resources no longer on the comparison are dropped without error. For
                // example, model lines for resources A, B and C against a comparison holding only
                // A and C reinsert two lines.
                if (!currentQuotationResourceIds.Contains(line.QuotationResourceId))
                {
                    return;
                }

                quoter.ReinsertLine(line.QuotationResourceId, line.QuotersRate, line.CurrencyCode,
                                    line.Factor, line.TaxImpost, line.Comments, line.PercentageAllocated,
                                    line.QuoterId, line.QuantityFactor, line.OriginalRateAdjustment,
                                    line.OriginalSupplier, line.OriginalResourceState);
            });

            // The independent cost estimate is restored after the quote lines, on the quoter
            // object returned by ReinsertQuoter.
            ReinsertIndependentCostEstimate(quoter.IndependentCostEstimate, model.IndependentCostEstimate);
            return quoter;
        }

        private void ReinsertIndependentCostEstimate(ICostEstimateDomainModel independentCostEstimate,
                                                     CostEstimateReInsertModel costEstimateReInsertModel)
        {
            // The mode is set before any line is inserted. Lines are then inserted one at a time
            // in the order the model lists them.
            independentCostEstimate.SetMode(costEstimateReInsertModel.Mode);
            costEstimateReInsertModel.Lines.ForEach(line =>
            {
                var costEstimate = new CostEstimateLineDomainModel(
                    line.Id,
                    line.LineNumber,
                    line.Description, line.Formula, line.Quantity,
                    line.Production, line.Number, line.ResourceId,
                    line.IsExcluded,
                    false,
                    line.MatrixItemIdentifier,
                    line.Highlight,
                    line.IsBold,
                    line.IsItalics,
                    line.IsUnderlined,
                    line.Tags);

                independentCostEstimate.InsertLine(costEstimate);
            });
        }

        public ReinsertQuotationComparisonsResponse ReinsertQuotationComparisons(Guid projectId,
                                                                                 IEnumerable<QuotationComparisonReinsertModel> reinsertModels)
        {
            // The schedule is loaded for writing because resources in it are updated below.
            var resourceSchedule = _resourceRepository.GetForWrite(projectId, UnitOfWork);

            // Make sure the comparison list is initialised
            var _ = _comparisonControllerService.GetForWrite(projectId, UnitOfWork);
            var ids = new List<Guid>();
            // Only resources of the updatable type are in this lookup, keyed by resource id.
            var resourcesByResourceId = resourceSchedule.GetResourcesOfTypeById<IUpdatableBaseResource>();

            reinsertModels.ForEach(quotationComparisonReinsertModel =>
            {
                // Each model is translated into a new domain model, and its resources are linked
                // before the comparison is added.
                var newQuotationComparison = QuotationComparisonTranslation.ToDomainModel(quotationComparisonReinsertModel);
                newQuotationComparison.Resources.ForEach(qr =>
                {
                    // Resources missing from the schedule, or not of the updatable type, are
                    // skipped. They still stay on the comparison.
                    if (resourcesByResourceId.TryGetValue(qr.ResourceId, out var baseResource))
                    {
                        baseResource.SetQuoteComparisonId(projectId, quotationComparisonReinsertModel.Id, false);
                    }
                });
                // Ids are collected in the order the models were supplied.
                _comparisonControllerService.Add(projectId, newQuotationComparison);
                ids.Add(newQuotationComparison.Id);
            });

            return new ReinsertQuotationComparisonsResponse()
            {
                ReinsertedQuotationComparisons = ids,
            };
        }
    }
}
