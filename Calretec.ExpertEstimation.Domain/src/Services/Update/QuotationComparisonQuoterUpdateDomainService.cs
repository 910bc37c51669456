/*
 * Edits quoters inside a quotation comparison and pushes the selected quoter's quote line values
 * onto the project's resources. Editing one quoter's lines also re-rates lines in other quoters
 * that point at it or use calculated rate sources, raising a
 * QuotationComparisonQuoterDetailsUpdated fact per quoter that changed. Selecting, confirming, or
 * swapping resources in a comparison all end in PushQuoterValuesToResources, which writes rates,
 * factors, suppliers and states to each matching BaseResource and raises one ResourcesUpdated
 * fact. Aggregates are loaded through GetForWrite with the shared UnitOfWork, so every change made
 * in one call goes through that same unit of work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisonQuotes;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Controller;
using Calretec.ExpertEstimation.Domain.Services.Controller.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions.Currencies;
using Calretec.ExpertEstimation.Exceptions.QuotationComparison;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Models.Calculation.Common;
using Calretec.ExpertEstimation.Services.Calculators.RateSource;
using Calretec.ExpertEstimation.WebServices.QuotationComparison;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    /// <summary>
    /// Gets UnitOfWork from its base class and passes it to every GetForWrite call, so the
    /// comparison and the resource schedule edited in one call are tracked together.
    /// </summary>
    public class QuotationComparisonQuoterUpdateDomainService : DomainServiceThatWritesAggregates, IQuotationComparisonQuoterUpdateDomainService
    {
        private readonly IQuotationComparisonControllerService _quotationComparisonControllerService;
        private readonly ICurrencyQueryDomainService _currencyQueryDomainService;
        private readonly IQuotationComparisonCalculationResultControllerService _quotationComparisonCalculationResultControllerService;
        /// <summary>
        /// Read through GetForRead when resources are only looked up and through GetForWrite when
        /// their cost fields are changed.
        /// </summary>
        private readonly IResourceScheduleRepository _resourceScheduleRepository;
        /// <summary>
        /// Built in the constructor rather than injected, and reused across calls; each method asks
        /// it for fresh rate sources from the current quoter list, so no results are cached between
        /// calls.
        /// </summary>
        private readonly RateSourceCalculator _rateSourceCalculator;

        #region Setup
        public QuotationComparisonQuoterUpdateDomainService(IUnitOfWork unitOfWork,
            IQuotationComparisonControllerService quotationComparisonControllerService,
            ICurrencyQueryDomainService currencyQueryDomainService,
            IQuotationComparisonCalculationResultControllerService quotationComparisonCalculationResultControllerService,
            IResourceScheduleRepository resourceScheduleRepository)
            : base(unitOfWork)
        {
            _quotationComparisonControllerService = quotationComparisonControllerService;
            _currencyQueryDomainService = currencyQueryDomainService;
            _quotationComparisonCalculationResultControllerService = quotationComparisonCalculationResultControllerService;
            _resourceScheduleRepository = resourceScheduleRepository;
            // The two option strings are passed through as they stand; nothing else here reads
            // them.
            _rateSourceCalculator = new RateSourceCalculator(
                new RateSourceCalculatorOptions("Original Values", "Quoter")
            );
        }
        #endregion

        #region Public
        /// <summary>
        /// Validates and applies edits to one quoter's lines, then re-rates every other quoter that
        /// depends on it, and raises a fact for the edited quoter. Any missing quoter, line,
        /// referenced quoter or project currency throws, and nothing after that point runs.
        /// </summary>
        public UpdateQuotationComparisonQuoteDetailsResponse UpdateQuotationComparisonQuoteDetails(Guid projectId, UpdateQuotationComparisonQuoteDetailsDto data)
        {
            //Gets the quotation comparison
            IQuotationComparisonDomainModel quotationComparison = _quotationComparisonControllerService.GetForWrite(projectId, UnitOfWork)
                .TryGetQuotationComparison(data.QuotationComparisonId);

            //Get the quoter
            IQuotationComparisonQuoterDomainModel quoterToBeUpdated = quotationComparison.QuoterList.Quoters
                .SingleOrDefault(quoter => quoter.Id == data.QuoterId);

            //Get the project currencies
            HashSet<string> projectCurrencyCodes = _currencyQueryDomainService.GetProjectCurrencies(projectId)
                .Select(currency => currency.CurrencyCode)
                .ToHashSet();

            // Checked only after project currencies are read, so a bad quoter id still costs that
            // query. SingleOrDefault above throws InvalidOperationException if two quoters share
            // the id.
            if (quoterToBeUpdated == null)
            {
                throw new QuotationComparisonQuoterNotFoundException(data.QuoterId, quotationComparison.Name);
            }

            // Set from the request before any line is checked.
            quoterToBeUpdated.SetAutomaticPortioned(data.AutomaticPortioned);

            //Create lookup for all quotes for updated percentages
            Dictionary<Guid, IQuotationComparisonQuoterDomainModel> quoteLookup = quotationComparison.QuoterList.Quoters
                .ToDictionaryWithCapacity(
                    quoter => quoter.Id
                );

            //Updates the quote lines of our current quoter
            RateSourceCalculationModel rateSourceAggregate = _rateSourceCalculator.GetCalculatedRateSources(quotationComparison.QuoterList.Quoters, data.QuoterId);
            // Filled after the loop with the other quoters that have at least one line pointing at
            // the edited quoter or using a calculated rate source, each mapped to just those
            // lines. The values are deferred LINQ Where queries, so they are evaluated when
            // UpdateQuotesReferencingQuoter enumerates them.
            Dictionary<IQuotationComparisonQuoterDomainModel, IEnumerable<IQuotationComparisonQuoteLineDomainModel>> quoteLinesByQuotation;
            // Each DTO line must match a line already on the quoter by Id; lines not in the
            // request are left unchanged.
            foreach (UpdateQuotationComparisonQuoteLineDto quoteLineDto in data.QuoteLines)
            {
                // SingleOrDefault throws InvalidOperationException if two lines on this quoter
                // share the id.
                IQuotationComparisonQuoteLineDomainModel quoteLine = quoterToBeUpdated.QuoteLines
                    .SingleOrDefault(l => l.Id == quoteLineDto.Id);

                if (quoteLine == null)
                {
                    throw new QuotationComparisonQuoteLineNotFoundException(quoteLineDto.Id, quoterToBeUpdated.Name, quotationComparison.Name);
                }

                // For a calculated rate source, the rate sent by the client is discarded and
                // replaced with the calculated one. For example, a client rate of 12.50 on a line
                // whose calculated source gives 11.00 is saved as 11.00.
                if (RateSourceCalculator.IsCalculatedRateSourceId(quoteLineDto.QuoterId))
                {
                    // The rate sources were calculated before this loop changes any line, so they
                    // reflect the lines as they stood when the request arrived.
                    CalculatedRateSource rateSource = rateSourceAggregate.GetForItemAndTypeId(quoteLine.QuotationResourceId, quoteLineDto.QuoterId);

                    // Writes into the DTO so the UpdateLine call below picks up the calculated
                    // rate through the same argument list as an ordinary line.
                    quoteLineDto.QuotersRate = rateSource.Rate;
                }
                else if (!quoteLookup.ContainsKey(quoteLineDto.QuoterId))
                {
                    // A non-calculated QuoterId must name a quoter in this comparison; the edited
                    // quoter itself is in the lookup, so a line may point at its own quoter.
                    throw new QuotationComparisonQuoterNotFoundException(quoteLineDto.QuoterId, quotationComparison.Name);
                }

                // The HashSet uses the default string comparer, so the match is exact and
                // case-sensitive: "usd" is rejected when the project holds "USD".
                if (!projectCurrencyCodes.Contains(quoteLineDto.CurrencyCode))
                {
                    throw new CurrencyCodeNotFoundInProjectException(quoteLineDto.CurrencyCode);
                }

                // Replaces every editable field of the line with the request values, so a field
                // left at its default in the DTO overwrites the stored value.
                quoteLine.UpdateLine(projectId,
                    quoteLineDto.QuotersRate,
                    quoteLineDto.CurrencyCode,
                    quoteLineDto.Factor,
                    quoteLineDto.TaxImpost,
                    quoteLineDto.Comments,
                    quoteLineDto.PercentageAllocated,
                    quoteLineDto.QuoterId,
                    quoteLineDto.QuantityFactor
                    );
            }

            //Get all quote lines which contain a reference to the updated quoter so we can go update the percentage values
            quoteLinesByQuotation = quotationComparison.QuoterList.Quoters
                //We don't need the quote being updated as they should already be updated
                .Where(quoter => quoter.Id != data.QuoterId &&
                                 //Check if this quote has any quote line relevant to the updated quoter
                                 quoter.QuoteLines.Any(quoteLine =>
                                     quoteLine.QuoterId == quoterToBeUpdated.Id || quoteLine.IsCalculatedRateSource())
                )
                //Transform into a dictionary of quoter keyed with their quote lines for easier processing
                .ToDictionaryWithCapacity(
                        //The remaining quoters are the ones that should really be updated
                        quoter => quoter,
                        //We only need the quotes that reference the updated quoter
                        quoter => quoter.QuoteLines.Where(quoteLine =>
                            quoteLine.QuoterId == quoterToBeUpdated.Id || quoteLine.IsCalculatedRateSource())
                ); ;

            //If we have quotes to be updated then go update all of them
            if (quoteLinesByQuotation.Any())
            {
                //Create the previous rates of the items we are going to update
                Dictionary<Guid, decimal> referencedQuoteResourceRates =
                    quoterToBeUpdated.QuoteLines.ToDictionaryWithCapacity(quoteLine => quoteLine.QuotationResourceId, quoteLine => quoteLine.QuotersRate);

                //Update these quotes
                UpdateQuotesReferencingQuoter(projectId, quotationComparison, quoteLinesByQuotation, referencedQuoteResourceRates);
            }

            //If this is the selected quoter, update the quote line results
            if (quoterToBeUpdated.SelectedQuote)
            {
                // Runs after the referencing quoters have been re-rated, so whatever this call
                // does sees the final line values of this request.
                quoterToBeUpdated.SetAsSelectedQuoteNotConfirmed(projectId, data.QuotationComparisonId);
            }

            // Raised for the edited quoter on every successful call, even when the request changed
            // nothing; dependent quoters raise their own facts only when they change.
            DomainFacts.Raise(new QuotationComparisonQuoterDetailsUpdated(projectId, quotationComparison.Id, quoterToBeUpdated));

            // The response carries no data; callers learn the new state from the raised facts.
            return new UpdateQuotationComparisonQuoteDetailsResponse();
        }

        /// <summary>
        /// Re-rates lines in other quoters after a quoter has been edited. Lines that point
        /// directly at the edited quoter take its new rate for the same quotation resource from
        /// referencedQuoteResourceRates. Lines that use a calculated rate source take the rate from
        /// rate sources recalculated over all quoters, which now include the edited values.
        /// </summary>
        private void UpdateQuotesReferencingQuoter(Guid projectId,
            IQuotationComparisonDomainModel quotationComparison,
            Dictionary<IQuotationComparisonQuoterDomainModel, IEnumerable<IQuotationComparisonQuoteLineDomainModel>> quoteLinesByQuotation,
            Dictionary<Guid, decimal> referencedQuoteResourceRates)
        {
            //Get all the base resources
            Dictionary<Guid, BaseResource> resourceLookup = _resourceScheduleRepository.GetForRead(projectId)
                .GetResourcesOfTypeById<BaseResource>();

            //If there are any updates to the quotes with a reference to our quote
            RateSourceCalculationModel rateSourceAggregate = _rateSourceCalculator.GetCalculatedRateSources(quotationComparison.QuoterList.Quoters);

            // changesMade is tracked per quoter so that facts and reselection happen only for
            // quoters whose lines were actually touched.
            foreach (var keypair in quoteLinesByQuotation)
            {
                bool changesMade = false;
                IQuotationComparisonQuoterDomainModel quotationComparisonQuoter = keypair.Key;
                // Enumerating here runs the deferred filter built by the caller.
                foreach (IQuotationComparisonQuoteLineDomainModel quoteLine in keypair.Value)
                {
                    //If this is a calculated rate source
                    if (quoteLine.IsCalculatedRateSource())
                    {
                        //Fetch the calculated rate source for this line
                        CalculatedRateSource rateSource = rateSourceAggregate
                            .GetForItemAndTypeId(quoteLine.QuotationResourceId, quoteLine.QuoterId);

                        //If the rate source rate has changed, update the line with the new rate
                        if (quoteLine.QuotersRate != rateSource.Rate)
                        {
                            // A calculated line counts as changed only when its stored rate
                            // differs from the recalculated one. For example, 10.00 stored against
                            // 10.00 calculated leaves the line alone.
                            changesMade = true;
                            // Only the rate is replaced; currency, factor, tax, comments,
                            // allocation, source and quantity factor are passed back unchanged.
                            quoteLine.UpdateLine(projectId,
                                rateSource.Rate,
                                quoteLine.CurrencyCode,
                                quoteLine.Factor,
                                quoteLine.TaxImpost,
                                quoteLine.Comments,
                                quoteLine.PercentageAllocated,
                                quoteLine.QuoterId,
                                quoteLine.QuantityFactor
                            );
                        }

                        //Is this the selected quoter, and will therefore affect the resource
                        if (quotationComparisonQuoter.SelectedQuote)
                        {
                            //Fetch the quote resource
                            IQuotationComparisonResourceDomainModel quotationResource = quotationComparison.Resources
                                .First(resource => resource.Id == quoteLine.QuotationResourceId);

                            // The indexer throws KeyNotFoundException if the resource schedule has
                            // no BaseResource for this ResourceId, and the First call above throws
                            // InvalidOperationException if the comparison has no matching
                            // resource.
                            string supplier = resourceLookup[quotationResource.ResourceId].Supplier;

                            //A changed supplier also counts as a change
                            changesMade = changesMade || rateSource.DisplayName != supplier;
                        }
                    }
                    else
                    {
                        // Lines that point directly at the edited quoter are always counted as
                        // changed, even when the new rate equals the old one.
                        changesMade = true;
                        // The indexer throws KeyNotFoundException if the edited quoter has no line
                        // for this quotation resource.
                        quoteLine.UpdateLine(projectId,
                            referencedQuoteResourceRates[quoteLine.QuotationResourceId],
                            quoteLine.CurrencyCode,
                            quoteLine.Factor,
                            quoteLine.TaxImpost,
                            quoteLine.Comments,
                            quoteLine.PercentageAllocated,
                            quoteLine.QuoterId,
                            quoteLine.QuantityFactor
                        );
                    }
                }

                //Dispatch an event for the quote being updated
                if (changesMade)
                {
                    // One fact per changed quoter, raised after all of its lines are processed.
                    DomainFacts.Raise(new QuotationComparisonQuoterDetailsUpdated(projectId, quotationComparison.Id, quotationComparisonQuoter));

                    //If this quote is the one which is currently selected as well, innformation will have been updated inside this quote
                    //If this is the case, update the selection status to update the results
                    if(quotationComparisonQuoter.SelectedQuote)
                    {
                        // Mirrors the handling of the edited quoter in
                        // UpdateQuotationComparisonQuoteDetails, so a dependent quoter that is
                        // selected is treated the same way when its lines change.
                        quotationComparisonQuoter.SetAsSelectedQuoteNotConfirmed(projectId, quotationComparison.Id);
                    }
                }
            }
        }

        /// <summary>
        /// Confirms the currently selected quoter and then pushes its line values to the project
        /// resources. The resource schedule is loaded for write because PushQuoterValuesToResources
        /// changes the resources.
        /// </summary>
        public UpdateSelectedQuoterConfirmedResponse UpdateSelectedQuoterConfirmed(Guid projectId, Guid quotationComparisonId, Guid quoterId)
        {
            //Gets the quotation comparison
            IQuotationComparisonDomainModel quotationComparison = _quotationComparisonControllerService.GetForWrite(projectId, UnitOfWork)
                .TryGetQuotationComparison(quotationComparisonId);

            //Gets the quoter
            IQuotationComparisonQuoterDomainModel selectedQuoter = quotationComparison.QuoterList.Quoters
                .FirstOrDefault(quoter => quoter.Id == quoterId);

            // Uses FirstOrDefault, so duplicate quoter ids do not throw here, unlike the
            // SingleOrDefault lookup used in UpdateQuotationComparisonQuoteDetails.
            if (selectedQuoter == null)
            {
                throw new QuotationComparisonQuoterNotFoundException(quoterId, quotationComparison.Name);
            }

            //Gets the resources
            ResourceSchedule resources = _resourceScheduleRepository.GetForWrite(projectId, UnitOfWork);
            // Only resources of type BaseResource are included; lines whose resource is of another
            // type are skipped during the push.
            Dictionary<Guid, BaseResource> resourcesById = resources.GetResourcesOfTypeById<BaseResource>();

            //All quoter lookups
            Dictionary<Guid, IQuotationComparisonQuoterDomainModel> quoterLookups = quotationComparison.QuoterList.Quoters
                .ToDictionaryWithCapacity(
                    quoter => quoter.Id,
                    quoter => quoter
                );

            //Reads the quotation comparison results
            IQuotationComparisonCalculationResultDomainModel quoteResults = _quotationComparisonCalculationResultControllerService.GetForRead(projectId)
                .TryGetQuotationComparisonCalculationResult(quotationComparisonId);

            //Cannot confirm a quote that is not selected
            if (!selectedQuoter.SelectedQuote)
            {
                // Both state checks come after all the loads above, so the loads still run before
                // an invalid request is rejected.
                throw new QuotationComparisonCannotConfirmQuoterThatIsNotSelectedException(selectedQuoter.Name, quotationComparison.Name);
            }
            // Confirming twice is rejected rather than ignored.
            if (selectedQuoter.SelectedQuoteConfirmed)
            {
                throw new QuotationComparisonCannotConfirmQuoterThatIsAlreadyConfirmedException(selectedQuoter.Name, quotationComparison.Name);
            }

            // Filled by PushQuoterValuesToResources with every resource it updates.
            List<IResource> updatedResources = new List<IResource>();

            //Selects the quoter which has been passed in
            selectedQuoter.SetAsSelectedQuoteConfirmed(projectId, quotationComparisonId);

            //Push the quote line values to the resources
            PushQuoterValuesToResources(projectId,
                quotationComparison,
                selectedQuoter,
                resourcesById,
                quoterLookups,
                 updatedResources,
                quoteResults
                );

            // The response carries no data.
            return new UpdateSelectedQuoterConfirmedResponse();
        }

        /// <summary>
        /// For each line of the given quoter, finds the comparison resource, then the BaseResource,
        /// and writes the rate, currency, combined factor, tax, adjustment, supplier and state onto
        /// the resource. The combined factor is the line factor times the quoter factor; for
        /// example, 1.2 × 0.5 writes 0.6. A missing comparison resource throws, while a missing
        /// BaseResource only skips the line.
        /// </summary>
        private void PushQuoterValuesToResources(Guid projectId,
            IQuotationComparisonDomainModel quotationComparison,
            IQuotationComparisonQuoterDomainModel selectedQuoter,
            IDictionary<Guid, BaseResource> resourcesById,
            Dictionary<Guid, IQuotationComparisonQuoterDomainModel> quoterLookups,
            List<IResource> updatedResources,
            IQuotationComparisonCalculationResultDomainModel quoteResults
        )
        {
            // Recalculated over all quoters here; only the DisplayName of a matching source is
            // read, and it is used as the supplier.
            RateSourceCalculationModel rateSourceAggregate = _rateSourceCalculator.GetCalculatedRateSources(quotationComparison.QuoterList.Quoters);

            // May be null when the calculation results hold no entry for this quoter; the
            // null-conditional read below then gives an adjustment of 0.
            IQuotationComparisonQuoterCalculationResultDomainModel quoteResult = quoteResults.Results.FirstOrDefault(i => i.Id == selectedQuoter.Id);

            foreach (IQuotationComparisonQuoteLineDomainModel quoteLine in selectedQuoter.QuoteLines)
            {
                //Gets the QuotationResource and then the Resource
                IQuotationComparisonResourceDomainModel quotationComparisonResource = quotationComparison.Resources
                    .FirstOrDefault(r => r.Id == quoteLine.QuotationResourceId);

                // Each quote line must refer to a resource of the same comparison.
                if (quotationComparisonResource == null)
                {
                    // Thrown partway through the loop, so resources updated for earlier lines are
                    // already changed and no ResourcesUpdated fact is raised.
                    throw new QuotationComparisonQuoteResourceNotFoundException(quoteLine.QuotationResourceId);
                }

                // Lines whose resource is missing from the lookup or is not a BaseResource are
                // skipped silently.
                if (resourcesById.TryGetValue(quotationComparisonResource.ResourceId, out BaseResource resource))
                {
                    //Calculates the factor for the specific QuoteLine
                    decimal factor = quoteLine.Factor * selectedQuoter.QuoterFactor;

                    // Assigned on both branches below: from the stored original adjustment for the
                    // original values quoter, or otherwise from this line's
                    // CalculatedAdjustmentRate in the calculation results, defaulting to 0 when
                    // the result or the line entry is missing.
                    decimal percentageAdjustmentRate;
                    // Stays empty unless a calculated rate source supplies a display name; the
                    // check after the lookup then falls back to the referenced quoter's name.
                    string supplier = string.Empty;

                    //If we don't have a quoter for the value, then we most likely have a rate source
                    if (!quoterLookups.TryGetValue(quoteLine.QuoterId, out IQuotationComparisonQuoterDomainModel quoterForLine))
                    {
                        // A QuoterId that names no quoter is accepted only as a calculated rate
                        // source id; anything else throws with the resource and quoter names.
                        if (!quoteLine.IsCalculatedRateSource())
                        {
                            //If it's not a rate source, then it's not good
                            throw new QuotationComparisonRateSourceQuoterNotFoundException(quoteLine.QuoterId, resource.Name, selectedQuoter.Name,
                                quotationComparison.Name);
                        }

                        // For a calculated source, quoterForLine is null, so the fallback below
                        // leaves this display name in place.
                        supplier = rateSourceAggregate.GetForItemAndTypeId(
                            quoteLine.QuotationResourceId,
                            quoteLine.QuoterId).DisplayName;
                    }

                    //If the named supplier is still blank and we do have a quoter, default to the name of the quoter
                    supplier = supplier == string.Empty && quoterForLine != null
                        ? quoterForLine.Name
                        : supplier;

                    // New quoted values mark the resource Unfinished; only the original values
                    // quoter restores a stored state.
                    ResourceState state = ResourceState.Unfinished;
                    //If it's the original value quoter, we need to discard some of the values and take it back to its base values

                    if (selectedQuoter.IsOriginalValuesQuoter)
                    {
                        // Selecting the original values quoter restores the adjustment, supplier
                        // and state saved on the line, rather than taking them from the
                        // calculation results. A missing adjustment becomes 0.
                        percentageAdjustmentRate = quoteLine.OriginalRateAdjustment.GetValueOrDefault();
                        supplier = quoteLine.OriginalSupplier;
                        // A line with no stored original state restores the resource as Unplugged.
                        state = quoteLine.OriginalResourceState.GetValueOrDefault(ResourceState.Unplugged);
                    }
                    else
                    {
                        //Get the percentage affected by calculations
                        percentageAdjustmentRate = quoteResult?.QuoteLineCalculationResults
                            .FirstOrDefault(i => i.Id == quoteLine.Id)
                            ?.CalculatedAdjustmentRate ?? 0;
                    }

                    // The sixth argument is true for every quoter except the original values
                    // quoter; when restoring original values it is false, matching the restore
                    // done in UpdateRemovedResources.
                    resource.UpdateCostFieldsFromQuote(projectId,
                        quoteLine.QuotersRate,
                        quoteLine.CurrencyCode,
                        factor,
                        quoteLine.TaxImpost,
                        !selectedQuoter.IsOriginalValuesQuoter,
                        percentageAdjustmentRate,
                        supplier,
                        state
                    );

                    // A resource is added once per line that reaches it, so two lines sharing a
                    // resource add it twice.
                    updatedResources.Add(resource);
                }
            }

            // Raised once after the loop, even when no resource was updated, and only if no line
            // threw.
            DomainFacts.Raise(new ResourcesUpdated(projectId, null,
                updatedResources.Select(r => new Metadata.UpdateResourceMetadata(r, true)).ToArray()
            ));
        }

        /// <summary>
        /// Reacts to a change in the comparison's resource list while a quoter other than the
        /// original values quoter is selected. Removed resources get their pre-comparison values
        /// back, and added resources are first loaded into the original values quoter and then
        /// rewritten from the selected quoter.
        /// </summary>
        public void UpdateSelectedQuotersResource(Guid projectId,
            Guid quotationComparisonId,
            IQuotationComparisonResourceDomainModel[] newResources,
            IQuotationComparisonResourceDomainModel[] oldResources,
            //The previous orginal quote lines used to be assigned in the case of resource removal, this is to restore the values
            Dictionary<Guid, IQuotationComparisonQuoteLineDomainModel> previousOriginalQuoteLinesByResourceId
        )
        {
            // Only newResources is checked up front; oldResources is used in the same Except calls
            // below.
            if (newResources == null)
            {
                throw new ArgumentNullException(nameof(newResources));
            }

            //Gets the quotation comparison
            IQuotationComparisonDomainModel quotationComparison = _quotationComparisonControllerService.GetForWrite(projectId, UnitOfWork)
                .TryGetQuotationComparison(quotationComparisonId);

            //Retrieve the previously selected quoter
            IQuotationComparisonQuoterDomainModel oldSelectedQuoter = quotationComparison.QuoterList.Quoters
                .FirstOrDefault(quoter => quoter.SelectedQuote);

            // A comparison must always have a selected quoter for this method to run.
            if (oldSelectedQuoter == null)
            {
                throw new QuotationComparisonNoSelectedQuoterException(quotationComparison.Name);
            }

            // When original values are selected, the resources already carry their own values, so
            // nothing is pushed.
            if (oldSelectedQuoter.IsOriginalValuesQuoter)
            {
                return;
            }

            //Get the original quoter
            IQuotationComparisonQuoterDomainModel originalValuesQuoter = quotationComparison.QuoterList.Quoters
                .SingleOrDefault(quoter => quoter.IsOriginalValuesQuoter);

            // SingleOrDefault also throws InvalidOperationException if more than one quoter is
            // flagged as the original values quoter.
            if (originalValuesQuoter == null)
            {
                throw new QuotationComparisonOriginalValuesQuoterNotFoundException(quotationComparison.Name);
            }

            //Read the base resources
            Dictionary<Guid, BaseResource> resourceLookup = _resourceScheduleRepository.GetForWrite(projectId, UnitOfWork).GetResourcesOfTypeById<BaseResource>();

            //Flatten resources
            //Removes any duplication
            Dictionary<Guid, BaseResource> addedResourcesToUpdateById = newResources.ToArray().Except(oldResources.ToArray())
                    .Select(resource => resourceLookup[resource.ResourceId])
                    .ToDictionaryWithCapacity(i => i.Id);

            //Get the resources which have been replaced
            BaseResource[] removedResourcesToUpdate = oldResources.ToArray().Except(newResources.ToArray())
                .Select(resource => resourceLookup[resource.ResourceId])
                .ToArray();

            // Keyed by the comparison resource Id, which is what quote lines store in
            // QuotationResourceId.
            Dictionary<Guid, IQuotationComparisonResourceDomainModel> quotationComparisonResourceById =
                quotationComparison.Resources.ToDictionaryWithCapacity(
                    i => i.Id
                );

            // Removed resources are restored before added ones are pushed, so a resource that
            // appears in both sets gets the selected quoter's values last.
            UpdateRemovedResources(projectId, previousOriginalQuoteLinesByResourceId, removedResourcesToUpdate, oldResources);

            UpdateAddedResources(projectId, quotationComparison, quotationComparisonResourceById, addedResourcesToUpdateById, originalValuesQuoter,
                oldSelectedQuoter, resourceLookup);
        }

        /// <summary>
        /// Reloads the original values quoter's lines for newly added resources from each
        /// resource's current values, then runs the full push for the selected quoter. The push
        /// goes over all of that quoter's lines, not only those for added resources.
        /// </summary>
        private void UpdateAddedResources(Guid projectId, IQuotationComparisonDomainModel quotationComparison,
                Dictionary<Guid, IQuotationComparisonResourceDomainModel> quoteResourceLookup, Dictionary<Guid, BaseResource> addedResourcesToUpdateById,
                IQuotationComparisonQuoterDomainModel originalValuesQuoter,
                IQuotationComparisonQuoterDomainModel selectedQuoter,
                    IDictionary<Guid, BaseResource> resourceLookup
                )
        {
            //Update the original values quoter
            originalValuesQuoter.QuoteLines.ForEach(line =>
            {
                // The indexer throws KeyNotFoundException if a line of the original values quoter
                // points at a resource no longer in the comparison.
                IQuotationComparisonResourceDomainModel quotationComparisonResource = quoteResourceLookup[line.QuotationResourceId];

                // Lines for resources that were already present keep their stored original values.
                if (!addedResourcesToUpdateById.ContainsKey(quotationComparisonResource.ResourceId))
                {
                    return;
                }

                // The key is known to exist from the check above.
                BaseResource ratedResource = addedResourcesToUpdateById[quotationComparisonResource.ResourceId];

                // Divides out the quoter factor so that the push, which multiplies line factor by
                // quoter factor, rebuilds the resource's applied factor. For example, 1.5 / 0.75
                // stores 2, and 2 × 0.75 gives back 1.5. A zero QuoterFactor throws
                // DivideByZeroException.
                decimal quoteLineFactor = ratedResource.AppliedFactor / originalValuesQuoter.QuoterFactor;

                // The line is also repointed at the original values quoter itself, whatever source
                // it used before.
                line.UpdateLine(projectId,
                    ratedResource.BaseRate,
                    ratedResource.CurrencyCode,
                    quoteLineFactor,
                    ratedResource.TaxImpost,
                    //Leaves the comments blank when added
                    string.Empty,
                    //No adjusted rate to start with
                    0.0M,
                    originalValuesQuoter.Id,
                    line.QuantityFactor
                );
            });

            // Filled by the push below; after the call nothing else here reads it.
            List<IResource> updatedResources = new List<IResource>();
            // Results are read fresh so the push uses the calculated adjustments for the selected
            // quoter.
            IQuotationComparisonCalculationResultDomainModel quoteResults = _quotationComparisonCalculationResultControllerService.GetForRead(projectId)
                .TryGetQuotationComparisonCalculationResult(quotationComparison.Id);

            // Built after the original values lines are rewritten, though only quoter identity is
            // needed here.
            Dictionary<Guid, IQuotationComparisonQuoterDomainModel> quoterLookups = quotationComparison.QuoterList.Quoters
                .ToDictionaryWithCapacity(
                    quoter => quoter.Id,
                    quoter => quoter
                );

            // Passes the previously selected quoter, so the selection itself is not changed here.
            PushQuoterValuesToResources(projectId,
                quotationComparison,
                selectedQuoter,
                resourceLookup,
                quoterLookups,
                updatedResources,
                quoteResults
            );
        }

        /// <summary>
        /// For each removed resource, clears its quotation comparison flags and, when a previous
        /// original quote line and an old resource entry both exist, writes that line's stored
        /// values back onto the resource. Resources without a stored line keep their current cost
        /// values, with only the flags cleared.
        /// </summary>
        private static void UpdateRemovedResources(Guid projectId, Dictionary<Guid, IQuotationComparisonQuoteLineDomainModel> previousOriginalQuoteLinesByResourceId,
            BaseResource[] removedResourcesToUpdate, IQuotationComparisonResourceDomainModel[] oldResources)
        {
            // Keyed by ResourceId, while the lookup below uses the BaseResource Id, so a restore
            // happens only when those two ids match.
            Dictionary<Guid, IQuotationComparisonResourceDomainModel> oldResourcesById = oldResources.ToDictionaryWithCapacity(
                resource => resource.ResourceId,
                resource => resource
            );

            //Any resources that have been replaced, restore their original values back to the resource
            removedResourcesToUpdate.ForEach(resource =>
            {
                //Turn off all the quotation comparison bits
                resource.SetIsQuotedRate(projectId, false);
                // Cleared before the early returns below, so every removed resource loses its link
                // to the comparison.
                resource.SetQuoteComparisonId(projectId, null, false);

                //Continue if we're unable to find previous quote lines
                if (!previousOriginalQuoteLinesByResourceId.TryGetValue(resource.Id, out IQuotationComparisonQuoteLineDomainModel quoteLine))
                {
                    // No stored original line means there is nothing to restore.
                    return;
                }
                // The resource must also have been in the old list.
                if (!oldResourcesById.TryGetValue(resource.Id, out IQuotationComparisonResourceDomainModel quotationComparisonResource))
                {
                    return;
                }

                // Uses the line's stored rate and factor as is, without multiplying in a quoter
                // factor, together with its stored original adjustment, supplier and state. A
                // missing adjustment becomes 0, and a missing state becomes Unplugged.
                resource.UpdateCostFieldsFromQuote(projectId,
                    quoteLine.QuotersRate,
                    quoteLine.CurrencyCode,
                    quoteLine.Factor,
                    quoteLine.TaxImpost,
                    //Obey user's rate lock setting
                    false,
                    quoteLine.OriginalRateAdjustment.GetValueOrDefault(),
                    quoteLine.OriginalSupplier,
                    quoteLine.OriginalResourceState.GetValueOrDefault(ResourceState.Unplugged)
                );
            });

            // Lists every removed resource, including those that returned early with only their
            // flags cleared.
            DomainFacts.Raise(new ResourcesUpdated(projectId, null,
                removedResourcesToUpdate.Select(r => new Metadata.UpdateResourceMetadata(r, true)).ToArray()
            ));
        }

        /// <summary>
        /// Switches the selection from the current quoter to quoterId and pushes the new quoter's
        /// values to the resources. The response reports the Id of the quoter that was selected
        /// before the switch.
        /// </summary>
        public UpdateSelectedQuoterResponse UpdateSelectedQuoter(Guid projectId, Guid quotationComparisonId, Guid quoterId)
        {
            //Gets the quotation comparison
            IQuotationComparisonDomainModel quotationComparison = _quotationComparisonControllerService.GetForWrite(projectId, UnitOfWork)
                .TryGetQuotationComparison(quotationComparisonId);

            // The current selection is captured before ResetSelectedQuoter changes the flags, so
            // later code still refers to the old quoter.
            IQuotationComparisonQuoterDomainModel selectedQuoter = quotationComparison.QuoterList.Quoters
                .FirstOrDefault(q => q.SelectedQuote);

            // Switching needs an existing selection to move away from.
            if (selectedQuoter == null)
            {
                throw new QuotationComparisonNoSelectedQuoterException(quotationComparison.Name);
            }

            // FirstOrDefault, so duplicate ids pick the first match without throwing.
            IQuotationComparisonQuoterDomainModel quoter = quotationComparison.QuoterList.Quoters.
                FirstOrDefault(q => q.Id == quoterId);

            // An unknown target id is rejected before anything is changed.
            if (quoter == null)
            {
                throw new QuotationComparisonQuoterNotFoundException(quoterId, quotationComparison.Name);
            }

            //Retrieves the resources
            ResourceSchedule resources = _resourceScheduleRepository.GetForWrite(projectId, UnitOfWork);
            // Loaded for write because the push below changes these resources.
            Dictionary<Guid, BaseResource> resourcesById = resources.GetResourcesOfTypeById<BaseResource>();

            //Gets all the possible quoter possibilities
            Dictionary<Guid, IQuotationComparisonQuoterDomainModel> quoterLookups = quotationComparison.QuoterList.Quoters.
                ToDictionaryWithCapacity(
                    q => q.Id,
                    q => q
                );

            // Checked after the resources are loaded but before any flag is changed, so
            // reselecting the current quoter changes nothing.
            if (selectedQuoter.Id == quoterId)
            {
                throw new QuotationComparisonQuoterAlreadySelectedException(selectedQuoter.Name, quotationComparison.Name);
            }

            //Sets all quoters to be unselected
            quotationComparison.ResetSelectedQuoter(projectId, quoterId);

            // The lookup was built from the same quoter list before the reset.
            if (!quoterLookups.ContainsKey(selectedQuoter.Id))
            {
                throw new QuotationComparisonQuoterNotFoundException(selectedQuoter.Id, quotationComparison.Name);
            }

            //Reads the calculation results
            IQuotationComparisonCalculationResultDomainModel quoteResults = _quotationComparisonCalculationResultControllerService.GetForRead(projectId)
                .TryGetQuotationComparisonCalculationResult(quotationComparisonId);

            //If we're changing the original values quoter then restore the original values
            if (selectedQuoter.IsOriginalValuesQuoter)
            {
                // Runs before the push below, so the original values quoter's lines capture the
                // resources' current rates, currencies, tax and factors before the newly selected
                // quoter's values are written over them.
                RetainBaseResourceRatesInOriginalValuesQuote(projectId, selectedQuoter, quotationComparison.Resources.ToArray(), resourcesById, selectedQuoter.QuoterFactor);
            }

            //Processes the quote results to pick up the base resource
            List<IResource> updatedResources = new List<IResource>();
            // Pushes the newly chosen quoter, not the previous one.
            PushQuoterValuesToResources(projectId,
                quotationComparison,
                quoter,
                resourcesById,
                quoterLookups,
                updatedResources,
                quoteResults
                );

            // Holds the previously selected quoter's Id, not the newly selected one.
            UpdateSelectedQuoterResponse response = new UpdateSelectedQuoterResponse()
            {
                SelectedQuoterId = selectedQuoter.Id
            };

            // Returned only after the push succeeds.
            return response;
        }

        /// <summary>
        /// Overwrites every line of the given quoter with its resource's current base rate,
        /// currency, tax and a factor with the quoter factor divided out. For example, an applied
        /// factor of 1.2 with a quoter factor of 0.6 stores 2. Comments and adjusted rate are
        /// cleared, while source and quantity factor are kept.
        /// </summary>
        private static void RetainBaseResourceRatesInOriginalValuesQuote(Guid projectId,
            IQuotationComparisonQuoterDomainModel oldSelectedQuoter,
            IQuotationComparisonResourceDomainModel[] quotationComparisonResources,
            IDictionary<Guid, BaseResource> resourcesById,
            decimal quoterFactor)
        {
            // ToDictionary throws ArgumentException if two comparison resources share an Id.
            Dictionary<Guid, IQuotationComparisonResourceDomainModel> quotationComparisonResourceLookup = quotationComparisonResources
                .ToDictionary(i => i.Id);

            //Go through all the quote lines in this quoter and sets the base rates
            foreach (IQuotationComparisonQuoteLineDomainModel quoteLine in oldSelectedQuoter.QuoteLines)
            {
                // The indexer throws KeyNotFoundException if a line points at a resource that is
                // not in the comparison.
                IQuotationComparisonResourceDomainModel quotationComparisonResource =
                    quotationComparisonResourceLookup[quoteLine.QuotationResourceId];

                // The indexer throws KeyNotFoundException if the resource is missing from the
                // schedule or is not a BaseResource.
                BaseResource baseResource = resourcesById[quotationComparisonResource.ResourceId];

                // A zero quoterFactor throws DivideByZeroException.
                decimal quoteLineFactor = baseResource.AppliedFactor / quoterFactor;

                // Unlike UpdateAddedResources, the line keeps its existing QuoterId instead of
                // being repointed at the original values quoter.
                quoteLine.UpdateLine(projectId,
                    baseResource.BaseRate,
                    baseResource.CurrencyCode,
                    quoteLineFactor,
                    baseResource.TaxImpost,
                    //Leaves the comments blank when added
                    string.Empty,
                    //No adjusted rate to start with
                    0.0M,
                    quoteLine.QuoterId,
                    quoteLine.QuantityFactor
                );
            }
        }
        #endregion
    }
}
