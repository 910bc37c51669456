/*
 * Converts a project's quotation comparisons to and from export models. Export reads the
 * comparisons through the controller service and maps each comparison, its quoters, quote lines
 * and quoted resources into export models, passing each quoter's independent cost estimate to the
 * cost estimate import/export service. Import rebuilds domain models with fresh comparison, quoter
 * and quote line ids and remaps resource ids through the import context. It also marks the
 * matching base resources in the writable resource schedule with the new comparison id, then adds
 * all comparisons through the controller and raises a QuotationComparisonsImported fact.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Models.CostEstimates;
using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Controller.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Services.ImportExport.Context;
using Calretec.ExpertEstimation.Domain.Translation.CostEstimates;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Exceptions.QuotationComparison;
using Calretec.ExpertEstimation.Exceptions.Resources;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ImportExport.Model;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.QuotationComparison;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
    /// <summary>
    /// Serves both directions of the project import/export, and writes through the unit of work
    /// held by the base class.
    /// </summary>
    public class QuotationComparisonImportExportDomainService
        : DomainServiceThatWritesAggregates,
            IQuotationComparisonImportExportDomainService,
            IImportAndExport
    {
        #region Declarations

        /// <summary>
        /// Read from on export; on import it is first loaded for write and then receives the
        /// rebuilt comparisons.
        /// </summary>
        private readonly IQuotationComparisonControllerService
            _quotationComparisonControllerService;

        /// <summary>
        /// Used only on import, to reach the project's resources so they can be tagged with the
        /// comparison they belong to.
        /// </summary>
        private readonly IResourceScheduleRepository _resourceScheduleRepository;
        /// <summary>
        /// Handles each quoter's independent cost estimate in both directions, so that nested model
        /// is never mapped here.
        /// </summary>
        private readonly ICostEstimateImportExportDomainService _costEstimateImportExportDomainService;

        #endregion


        #region ctor

        public QuotationComparisonImportExportDomainService(IUnitOfWork unitOfWork,
            IQuotationComparisonControllerService quotationComparisonControllerService,
            IResourceScheduleRepository resourceScheduleRepository,
            ICostEstimateImportExportDomainService costEstimateImportExportDomainService)
            : base(unitOfWork)
        {
            _quotationComparisonControllerService = quotationComparisonControllerService;
            _resourceScheduleRepository = resourceScheduleRepository;
            _costEstimateImportExportDomainService = costEstimateImportExportDomainService;
        }

        #endregion


        #region Export

        /// <summary>
        /// When IsNullOrEmpty reports no comparisons, an empty array is returned instead of mapping
        /// anything.
        /// </summary>
        public QuotationComparisonExportModel[] Export(Guid projectId, bool withSpreadsheetLinks)
        {
            var quotationComparisons =
                _quotationComparisonControllerService.GetForRead(projectId);

            if (quotationComparisons.IsNullOrEmpty())
            {
                return Array.Empty<QuotationComparisonExportModel>();
            }

            // No id is written for a comparison or a quoter, so import has to create new ones.
            return quotationComparisons.Select(quotationComparison =>
                    new QuotationComparisonExportModel
                    {
                        Name = quotationComparison.Name,
                        Description = quotationComparison.Description,
                        Quoters = ToExportModel(
                            quotationComparison.QuoterList,
                            withSpreadsheetLinks).ToArray(),
                        ResourceLockId = quotationComparison.ResourceLockId,
                        Resources = ToExportModel(quotationComparison.Resources).ToArray()
                    })
                .ToArray();
        }

        #endregion


        #region Import

        /// <summary>
        /// Returns without touching the repository or controller when the export model has no
        /// comparisons.
        /// </summary>
        public void Import(IProjectImportContext importContext)
        {
            if (importContext.ExportModel.QuotationComparisons.IsNullOrEmpty())
            {
                return;
            }

            // Loaded for write in this unit of work so the SetQuoteComparisonId calls made during
            // mapping act on the writable resources.
            var resourceSchedule = _resourceScheduleRepository.GetForWrite(
                importContext.ProjectId, UnitOfWork);

            // required to ensure the controller has the comparisons cached.
            _quotationComparisonControllerService.GetForWrite(importContext.ProjectId,
                UnitOfWork);
            // Keyed by resource Id so that ids remapped from the export can be looked up directly.
            var resources = resourceSchedule
                .ItemsById
                .Values
                .ToDictionaryWithCapacity(item => item.Id);

            // The Select is lazy; the ToArray at its end builds every comparison, and tags its
            // resources, before Add is called. If one comparison throws, Add and the fact are
            // never reached.
            var quotationComparisons = importContext.ExportModel.QuotationComparisons.Select(
                    model =>
                    {
                        // Created before mapping because the quoted resources are tagged with this
                        // id while they are built.
                        var quotationComparisonId = Guid.NewGuid();

                        var quotationComparison = FromExportModel(importContext, model);

                        // Exactly one quoter must be selected. With none, selectedQuoter is null
                        // and the exception below is thrown; with two, SingleOrDefault itself
                        // throws InvalidOperationException.
                        var selectedQuoter = quotationComparison.Quoters.SingleOrDefault(
                            quoter => quoter.SelectedQuote);

                        if (selectedQuoter == null)
                        {
                            throw new QuotationComparisonNoSelectedQuoterException(
                                model.Name);
                        }

                        // ToArray forces the lazy resource iterator, so the id lookups, checks and
                        // resource tagging run here rather than being deferred. The selected
                        // quoter's IsOriginalValuesQuoter flag is handed to every tagged resource.
                        var quotationResources = FromExportModel(importContext,
                                resources, model.Resources, quotationComparisonId,
                                selectedQuoter.IsOriginalValuesQuoter)
                            .ToArray();

                        return new QuotationComparisonDomainModel(quotationComparisonId,
                            model.Name, model.Description, model.ResourceLockId,
                            quotationComparison, quotationResources);
                    })
                .ToArray();

            // All comparisons are added in one call, only after every one has mapped without
            // error.
            _quotationComparisonControllerService.Add(importContext.ProjectId,
                quotationComparisons);

            // Raised only after the add, so handlers see the imported comparisons.
            DomainFacts.Raise(new QuotationComparisonsImported(importContext.ProjectId));
        }

        #endregion


        #region Helpers

        #region Export Map

        /// <summary>
        /// Lazy; evaluated by the ToArray call in Export.
        /// </summary>
        private IEnumerable<QuotationResourceExportModel>
            ToExportModel(
                IEnumerable<IQuotationComparisonResourceDomainModel>
                    resources)
        {
            foreach (var resource in resources)
            {
                yield return ToExportModel(resource);
            }
        }

        /// <summary>
        /// Copies the four fields as stored, so Id and ResourceId are the project's current ids. On
        /// import, Id is kept as is and ResourceId is remapped.
        /// </summary>
        public QuotationResourceExportModel ToExportModel(
            IQuotationComparisonResourceDomainModel resource)
        {
            return new QuotationResourceExportModel
            {
                Id = resource.Id,
                QuotedQuantity = resource.QuotedQuantity,
                LineNumber = resource.LineNumber,
                ResourceId = resource.ResourceId
            };
        }

        /// <summary>
        /// Yields quoters in the order of the quoter list.
        /// </summary>
        private IEnumerable<QuoterExportModel> ToExportModel(
            IQuotationComparisonQuoterListDomainModel quotationComparisonQuoterList,
            bool withSpreadsheetLinks)
        {
            foreach (var quoter in quotationComparisonQuoterList.Quoters)
            {
                yield return ToExportModel(quoter, withSpreadsheetLinks);
            }
        }

        /// <summary>
        /// The domain cost estimate is translated to an entity because the cost estimate exporter
        /// works on entities, and the spreadsheet-link flag is passed through unchanged.
        /// </summary>
        private QuoterExportModel ToExportModel(
            IQuotationComparisonQuoterDomainModel quoter, bool withSpreadsheetLinks)
        {
            var independentCostEstimate =
                _costEstimateImportExportDomainService.Export(
                    CostEstimateTranslation.ToEntity(quoter.IndependentCostEstimate),
                    withSpreadsheetLinks);

            // Forced to an array so the export model holds finished data rather than a lazy
            // sequence.
            var quoterLines = ToExportModel(quoter.QuoteLines).ToArray();

            return new QuoterExportModel
            {
                Name = quoter.Name,
                Notes = quoter.Notes,
                QuoterFactor = quoter.QuoterFactor,
                SelectedQuote = quoter.SelectedQuote,
                SelectedQuoteConfirmed = quoter.SelectedQuoteConfirmed,
                QuoteLines = quoterLines,
                IndependentCostEstimate = independentCostEstimate,
                AutomaticProportioning = quoter.AutomaticProportioning
            };
        }

        /// <summary>
        /// Lazy; the caller forces it with ToArray.
        /// </summary>
        private static IEnumerable<QuoteLineExportModel> ToExportModel(
            IEnumerable<IQuotationComparisonQuoteLineDomainModel> quoteLines)
        {
            foreach (var quoteLine in quoteLines)
            {
                yield return ToExportModel(quoteLine);
            }
        }

        /// <summary>
        /// QuotationResourceId and QuoterId are copied as they are. On import the QuoterId is
        /// replaced, while QuotationResourceId stays, matching the resource Id that import also
        /// keeps.
        /// </summary>
        private static QuoteLineExportModel ToExportModel(
            IQuotationComparisonQuoteLineDomainModel quoteLine)
        {
            return new QuoteLineExportModel
            {
                QuotationResourceId = quoteLine.QuotationResourceId,
                QuotersRate = quoteLine.QuotersRate,
                CurrencyCode = quoteLine.CurrencyCode,
                Factor = quoteLine.Factor,
                TaxImpost = quoteLine.TaxImpost,
                Comments = quoteLine.Comments,
                PercentageAllocated = quoteLine.PercentageAllocated,
                QuoterId = quoteLine.QuoterId,
                QuantityFactor = quoteLine.QuantityFactor,
                OriginalRateAdjustment = quoteLine.OriginalRateAdjustment,
                OriginalSupplier = quoteLine.OriginalSupplier,
                OriginalResourceState = quoteLine.OriginalResourceState
            };
        }

        #endregion // Export Map


        #region Import Map

        /// <summary>
        /// Wraps the rebuilt quoters, fully materialised, in a quoter list domain model.
        /// </summary>
        private IQuotationComparisonQuoterListDomainModel FromExportModel(
            IProjectImportContext importContext, QuotationComparisonExportModel model)
        {
            return new QuotationComparisonQuoterListDomainModel(
                FromExportModel(importContext, model.Quoters).ToArray());
        }

        /// <summary>
        /// Each quoter gets a new Guid, and its quote lines are given that Guid as QuoterId, so the
        /// exported QuoterId on each line is not used.
        /// </summary>
        private IEnumerable<IQuotationComparisonQuoterDomainModel> FromExportModel(
            IProjectImportContext importContext,
            QuoterExportModel[] quoters)
        {
            foreach (var quoter in quoters)
            {
                var quoterId = Guid.NewGuid();

                var quoteLines = quoter
                    .QuoteLines
                    .Select(line => FromExportModel(quoterId, line))
                    .ToArray();

                // The cost estimate is imported with the same context, so its own ids are
                // remapped, and it is then translated back to a domain model for the quoter.
                var independentCostEstimate =
                    _costEstimateImportExportDomainService.Import(
                        quoter.IndependentCostEstimate, importContext);

                yield return new QuotationComparisonQuoterDomainModel(quoterId,
                    quoter.Name,
                    quoter.Notes,
                    quoter.QuoterFactor,
                    quoter.SelectedQuote,
                    quoter.SelectedQuoteConfirmed,
                    quoteLines,
                    CostEstimateTranslation.ToDomainModel(independentCostEstimate),
                    quoter.AutomaticProportioning);
            }
        }

        /// <summary>
        /// Lazy iterator with side effects: each resource it yields has already been tagged with
        /// the comparison id, so nothing is tagged until the caller enumerates it.
        /// </summary>
        private static IEnumerable<IQuotationComparisonResourceDomainModel>
            FromExportModel(
                IProjectImportContext importContext,
                IDictionary<Guid, IUpdatableResource> projectResources,
                QuotationResourceExportModel[] resources,
                Guid quotationComparisonId,
                bool selectedQuoterIsOriginalValuesQuoter)
        {
            foreach (var resource in resources)
            {
                // Exported resource ids must have been remapped by an earlier import step. An id
                // missing from ResourceNewIdsByExportId stops the whole import.
                if (!importContext.ResourceNewIdsByExportId.TryGetValue(
                        resource.ResourceId, out var mappedResourceId))
                {
                    throw new ExpertEstimationException(
                        $"A quoted Resource Id of {resource.ResourceId} could not be found in the mapped resources.");
                }

                // Keeps the exported quotation resource Id, which quote lines still reference
                // through QuotationResourceId, but points it at the remapped project resource.
                var model = new QuotationComparisonResourceDomainModel(resource.Id,
                    mappedResourceId, resource.QuotedQuantity, resource.LineNumber);

                // The remapped id must also exist in the writable resource schedule loaded by
                // Import.
                if (!projectResources.TryGetValue(mappedResourceId, out var projectResource))
                {
                    throw new ResourceNotFoundException(mappedResourceId);
                }

                // Only base resources can carry a quotation comparison id; any other resource kind
                // is rejected by name.
                if (projectResource is not IUpdatableBaseResource baseResource)
                {
                    throw new ResourceIsNotBaseResourceException(projectResource.Name);
                }

                // Tags the project resource with the new comparison id and whether the selected
                // quoter holds the original values.
                baseResource.SetQuoteComparisonId(importContext.ProjectId,
                    quotationComparisonId, selectedQuoterIsOriginalValuesQuoter);
                yield return model;
            }
        }


        /// <summary>
        /// Each imported line gets a new Guid, takes the new quoter id passed in, and has its
        /// original resource state normalised by MapResourceState.
        /// </summary>
        private static IQuotationComparisonQuoteLineDomainModel
            FromExportModel(Guid quoterId,
                QuoteLineExportModel quoteLine) =>
            new QuotationComparisonQuoteLineDomainModel(Guid.NewGuid(),
                quoteLine.QuotationResourceId,
                quoteLine.QuotersRate,
                quoteLine.CurrencyCode,
                quoteLine.Factor, quoteLine.TaxImpost,
                quoteLine.Comments,
                quoteLine.PercentageAllocated,
                quoterId,
                quoteLine.QuantityFactor,
                quoteLine.OriginalRateAdjustment,
                quoteLine.OriginalSupplier,
                MapResourceState(quoteLine.OriginalResourceState));

        /// <summary>
        /// A state the export did not record stays null; otherwise the value is normalised as
        /// described below.
        /// </summary>
        private static Enums.ResourceState? MapResourceState(Enums.ResourceState? state)
        {
            if (!state.HasValue)
            {
                return null;
            }

            // Any of these three incoming states becomes Plugged on import; every other state,
            // and null, passes through unchanged. For example, a line exported as Confirmed comes
            // back as Plugged, while a Plugged line stays Plugged.
            switch (state)
            {
                case Enums.ResourceState.Unplugged:
                case Enums.ResourceState.Confirmed:
                case Enums.ResourceState.Plugged:
                    return Enums.ResourceState.Plugged;
            }

            return state;
        }

        #endregion // Import Map

        #endregion // Helpers
    }
}
