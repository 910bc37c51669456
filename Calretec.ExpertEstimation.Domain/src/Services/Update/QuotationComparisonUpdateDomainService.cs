/*
 * Applies write-side changes to a project's quotation comparisons. It renames comparisons and
 * quoters, edits descriptions, notes, factors, managed defines and quoter cost estimate lines,
 * reconciles the set of resources a comparison quotes for, and auto-creates resources from cost
 * schedule items. Each public method first loads the aggregates it needs for write through the
 * UnitOfWork handed to the base class, then mutates the domain models and raises domain facts or
 * queues a message describing the change. Some failures throw and stop the request; others are
 * collected as response error messages while the remaining updates still apply. AutoCreateResource
 * runs ProcessAutoCreateRequestItems, which calls ProcessRequest per item, and shares mutable
 * name, resource and result lists across the direct and overhead passes.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Services.Controller.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.Quotations;
using Calretec.ExpertEstimation.Exceptions.QuotationComparison;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Facts.CostEstimate;
using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisonQuotes;
using Calretec.ExpertEstimation.Domain.Facts.QuotationResources;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Metadata;
using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.ProjectManagement;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.Quotations;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Domain.Facts.ManagedDefines;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Models.Calculation.Common;
using Calretec.ExpertEstimation.Services.Calculators.RateSource;
using Calretec.ExpertEstimation.WebServices.CostEstimate;
using Calretec.ExpertEstimation.WebServices.Messages.QuotationComparisons;
using Calretec.ExpertEstimation.WebServices.QuotationComparison;
using System.Linq;
using Calretec.ExpertEstimation.Dtos;

namespace Calretec.ExpertEstimation.Domain.Services.Update;

/// <summary>
/// Provides domain services to update quotation comparisons aggregate data.
/// </summary>
public class QuotationComparisonUpdateDomainService : DomainServiceThatWritesAggregates, IQuotationComparisonUpdateDomainService
{
    private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
    private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;
    private readonly IResourceScheduleRepository _resourceRepository;
    private readonly IProjectSourceQueryDomainService _projectSourceQueryDomainService;
    private readonly IProjectPropertiesDomainService _projectPropertiesDomainService;
    private readonly IQuotationComparisonControllerService _quotationComparisonControllerService;
    private readonly IProjectRepository _projectRepository;
    private readonly IDirectCostEstimatesUpdateDomainService _directCostEstimatesUpdateDomainService;
    private readonly IOverheadCostEstimatesUpdateDomainService _overheadCostEstimatesUpdateDomainService;
    /// <summary>
    /// Built in the constructor rather than injected; UpdateQuoterName uses it to work out which
    /// quoter each calculated-rate quote line resolves to.
    /// </summary>
    private readonly RateSourceCalculator _rateSourceCalculator;

    /// <summary>
    /// Takes one placeholder, the quoter Id. UpdateQuoterFields uses it as a response error message
    /// and SaveManagedDefines uses it as a save rejection reason.
    /// </summary>
    private const string QuoterNotFoundErrorMessage = "Could not find a quoter with Id {0} to update.";
    /// <summary>
    /// Placeholder {0} is the comparison's current name and {1} is the name that was requested.
    /// </summary>
    private const string QuotationComparisonNameConflictErrorMessage = "{0} could not be updated to {1} as a quotation with that name already exists.";

    public QuotationComparisonUpdateDomainService(
        IUnitOfWork unitOfWork, 
        IDirectCostScheduleRepository directCostScheduleRepository, 
        IOverheadCostScheduleRepository overheadCostScheduleRepository, 
        IResourceScheduleRepository resourceRepository, 
        IProjectSourceQueryDomainService projectSourceQueryDomainService, 
        IProjectPropertiesDomainService projectPropertiesDomainService, 
        IQuotationComparisonControllerService quotationComparisonControllerService, 
        IProjectRepository projectRepository, 
        IDirectCostEstimatesUpdateDomainService directCostEstimatesUpdateDomainService, 
        IOverheadCostEstimatesUpdateDomainService overheadCostEstimatesUpdateDomainService) : base(unitOfWork)
    {
        _directCostScheduleRepository = directCostScheduleRepository;
        _overheadCostScheduleRepository = overheadCostScheduleRepository;
        _resourceRepository = resourceRepository;
        _projectSourceQueryDomainService = projectSourceQueryDomainService;
        _projectPropertiesDomainService = projectPropertiesDomainService;
        _quotationComparisonControllerService = quotationComparisonControllerService;
        _projectRepository = projectRepository;
        _directCostEstimatesUpdateDomainService = directCostEstimatesUpdateDomainService;
        _overheadCostEstimatesUpdateDomainService = overheadCostEstimatesUpdateDomainService;
        // The calculator gets its two option strings here, once per service instance, and the same
        // instance is reused for every call.
        _rateSourceCalculator = new RateSourceCalculator(new RateSourceCalculatorOptions("Original Values", "Quoter"));
    }

    /// <summary>
    /// Update quotation comparison name.
    /// </summary>
    /// <param name="projectId">The project Id.</param>
    /// <param name="updateNameRequestDto">The name to update to.</param>
    /// <exception cref="QuotationComparisonNameCannotBeNullOrEmptyException">
    /// Thrown when the request name is null or empty.
    /// </exception>
    /// <exception cref="QuotationComparisonNameConflictException">
    /// Thrown when another quotation comparison already has the requested name.
    /// </exception>
    public UpdateQuotationComparisonNameResponse UpdateQuotationComparisonName(
        Guid projectId,
        UpdateNameRequestDto updateNameRequestDto)
    {
        // The blank-name check runs before any aggregate is loaded, so a rejected request reads
        // and changes nothing.
        if (updateNameRequestDto.Name.IsNullOrWhiteSpace())
        {
            throw new QuotationComparisonNameCannotBeNullOrEmptyException();
        }

        var writableQuotationComparisonModels =
            _quotationComparisonControllerService.GetForWrite(projectId, UnitOfWork);
        var quotationComparisonToRename = writableQuotationComparisonModels.TryGetQuotationComparison(updateNameRequestDto.Id);

        // The comparison being renamed is excluded, so renaming it to its own name passes. With
        // comparisons "A" and "B", renaming A to "A" succeeds and renaming A to "B" throws. The
        // string comparison is ordinal and case-sensitive, so renaming A to "b" is not a conflict.
        var existingComparisonNames = writableQuotationComparisonModels
            .Except(new[] { quotationComparisonToRename })
            .Select(i => i.Name)
            .ToArray();

        if (existingComparisonNames.Contains(updateNameRequestDto.Name))
        {
            throw new QuotationComparisonNameConflictException(updateNameRequestDto.Name);
        }

        // The rename happens only after the conflict check has passed, so a conflicting request
        // leaves the comparison unchanged.
        quotationComparisonToRename.SetName(projectId, updateNameRequestDto.Name);

        return new UpdateQuotationComparisonNameResponse();
    }

    /// <summary>
    /// Update the name or description of quotation comparisons.
    /// </summary>
    /// <param name="projectId">The project Id.</param>
    /// <param name="request">The field update request.</param>
    /// <returns>A response holding an error message for each name that is already in use.</returns>
    public UpdateQuotationComparisonsFieldsResponse UpdateQuotationComparisonFields(
        Guid projectId,
        UpdateQuotationComparisonsFieldsRequest request)
    {
        var writableQuotationComparisonModels =
            _quotationComparisonControllerService.GetForWrite(projectId, UnitOfWork);

        var response = new UpdateQuotationComparisonsFieldsResponse();
        // Updates run in request order, and each one checks against names as already changed by
        // earlier updates. Renaming A to "C" and then B to "C" in one request applies the first
        // and reports a conflict for the second.
        foreach (var update in request.Updates)
        {
            var quotationComparison = writableQuotationComparisonModels.TryGetQuotationComparison(update.Id);
            // Because the description branch is an else-if, an update that flags both Name and
            // Description only runs the name branch.
            if (update.Fields.HasFlag(QuotationComparisonFields.Name))
            {
                var existingComparisonNames = writableQuotationComparisonModels
                    .Except(new[] { quotationComparison })
                    .Select(i => i.Name)
                    .ToArray();
                if (!existingComparisonNames.Contains(update.Name))
                {
                    quotationComparison.SetName(projectId, update.Name);
                }
                else
                {
                    // A conflict is reported rather than thrown, so the other updates in the
                    // request still apply. Each message gets a fresh Guid and quotes the
                    // comparison's current, unchanged name.
                    response.ErrorMessages.Add(
                        new ResponseMessage(
                            Guid.NewGuid(),
                            QuotationComparisonNameConflictErrorMessage.FormatWith(quotationComparison.Name, update.Name)));
                }
            }
            else if (update.Fields.HasFlag(QuotationComparisonFields.Description))
            {
                quotationComparison.SetDescription(projectId, update.Description);
            }
        }

        return response;
    }

    /// <summary>
    /// Update the name, notes or factor of quoters.
    /// </summary>
    /// <param name="projectId">The project Id.</param>
    /// <param name="requests">The quoter field update requests.</param>
    /// <returns>A response holding an error message for each quoter that could not be found.</returns>
    public UpdateQuoterFieldsResponse UpdateQuoterFields(Guid projectId, UpdateQuoterFieldsRequestDto[] requests)
    {
        var writableQuotationComparisonModels =
            _quotationComparisonControllerService.GetForWrite(projectId, UnitOfWork);

        var response = new UpdateQuoterFieldsResponse();
        // Grouping by ComparisonId resolves each comparison once. GroupBy keeps the first-seen
        // order of groups and the input order of requests within a group.
        foreach (var comparisonGroup in requests.GroupBy(request => request.ComparisonId))
        {
            var comparison = writableQuotationComparisonModels.TryGetQuotationComparison(comparisonGroup.Key);
            foreach (var updateRequest in comparisonGroup)
            {
                // The quoter is looked up only within that comparison, so a quoter Id that belongs
                // to a different comparison is reported as not found.
                var quoterToUpdate =
                    comparison.QuoterList.Quoters.FirstOrDefault(q => q.Id == updateRequest.QuoterId);
                // A missing quoter becomes an error message and is skipped, and processing
                // continues with the next request.
                if (quoterToUpdate == null)
                {
                    response.ErrorMessages.Add(
                        new ResponseMessage(
                            Guid.NewGuid(),
                            QuoterNotFoundErrorMessage.FormatWith(updateRequest.QuoterId)));
                }
                else
                {
                    // Each flag is tested on its own, so one request can change name, notes and
                    // factor together. Flags that are not set leave the matching field untouched.
                    if (updateRequest.Fields.HasFlag(QuotationComparisonQuoterFields.Name))
                    {
                        quoterToUpdate.RenameQuoter(projectId, comparison.Id, updateRequest.Name);
                    }

                    if (updateRequest.Fields.HasFlag(QuotationComparisonQuoterFields.Notes))
                    {
                        quoterToUpdate.UpdateNotes(projectId, comparison.Id, updateRequest.Notes);
                    }

                    if (updateRequest.Fields.HasFlag(QuotationComparisonQuoterFields.QuoterFactor))
                    {
                        quoterToUpdate.UpdateFactor(projectId, comparison.Id, updateRequest.QuoterFactor);
                    }
                }
            }
        }

        return response;
    }

    /// <summary>
    /// Update a quoter name.
    /// </summary>
    /// <param name="projectId">The project Id.</param>
    /// <param name="requests">The update name requests.</param>
    /// <exception cref="QuotationComparisonQuoterNotFoundException">
    /// Thrown when the revision does not contain a quoter with given Id.
    /// </exception>
    /// <exception cref="QuotationComparisonQuoterNameConflictException">
    /// Thrown when the name is already used by another quoter.
    /// </exception>
    public UpdateQuoterNameResponse UpdateQuoterName(Guid projectId, List<UpdateQuoterNameRequestDto> requests)
    {
        var writableQuotationComparisonModels =
            _quotationComparisonControllerService.GetForWrite(projectId, UnitOfWork);

        // The resource schedule is loaded because renaming a quoter can change the supplier text
        // on resources priced from it.
        var resourceSchedule = _resourceRepository.GetForWrite(projectId, UnitOfWork);

        foreach (var comparisonGroup in requests.GroupBy(request => request.ComparisonId))
        {
            var comparison = writableQuotationComparisonModels.TryGetQuotationComparison(comparisonGroup.Key);
            foreach (var updateRequest in comparisonGroup)
            {
                var quoterToUpdate =
                    comparison.QuoterList.Quoters.FirstOrDefault(q => q.Id == updateRequest.Id);
                if (quoterToUpdate == null)
                {
                    // Throwing here stops the remaining requests. Renames already applied earlier
                    // in this call stay on the in-memory models.
                    throw new QuotationComparisonQuoterNotFoundException(updateRequest.Id, comparison.Name);
                }

                if (quoterToUpdate.IsOriginalValuesQuoter)
                {
                    throw new QuotationComparisonCanNotRenameOriginalValuesQuoterException();
                }

                // Quoter names must be unique within a comparison under exact string match. A
                // match that is the quoter being renamed (ReferenceEquals) is allowed, so renaming
                // a quoter to its current name passes.
                var otherQuoter = comparison.QuoterList.Quoters.FirstOrDefault(
                    q => q.Name == updateRequest.Name);
                if (otherQuoter != null && !ReferenceEquals(otherQuoter, quoterToUpdate))
                {
                    throw new QuotationComparisonQuoterNameConflictException(updateRequest.Name);
                }

                quoterToUpdate.RenameQuoter(projectId, comparison.Id, updateRequest.Name);

                // Supplier names are refreshed only from the quoter marked as the selected quote.
                // When no quoter is selected, the rename is the only change.
                var selectedQuoter = comparison.QuoterList.Quoters.FirstOrDefault(quoter => quoter.SelectedQuote);
                if (selectedQuoter == null)
                {
                    continue;
                }

                var resourcesToUpdate = new List<IUpdatableResource>();

                // These are the selected quote's lines whose QuoterId is the renamed quoter,
                // meaning the resources the selection takes from that quoter.
                var lineForQuoter = selectedQuoter.QuoteLines
                    .Where(quoteLine => quoteLine.QuoterId == quoterToUpdate.Id)
                    .ToArray();

                if (lineForQuoter.Any())
                {
                    var quoteResourceIdsBeingReferenced = lineForQuoter
                        .Select(ql => ql.QuotationResourceId).ToArray();

                    // Maps the quote lines to quotation resource Ids and then to schedule resource
                    // Ids; the HashSet drops repeats.
                    var resourceIdsReferenced = comparison.Resources.Where(r =>
                            quoteResourceIdsBeingReferenced.Contains(r.Id))
                        .Select(r => r.ResourceId).ToHashSet();

                    // Group resources are excluded, as are resources whose QuoteComparisonId
                    // points to a different comparison. The remaining items are cast to
                    // BaseResource, so every non-group item here must be one.
                    var matchingComparisonResources = resourceSchedule.ItemsById.TryGetMany(resourceIdsReferenced)
                        .Where(r =>
                            r.ResourceType != ResourceType.Group && ((BaseResource)r).QuoteComparisonId == comparison.Id).ToArray();

                    // The new name becomes the supplier on each matching resource, and those
                    // resources are collected for the ResourcesUpdated fact.
                    matchingComparisonResources.ForEach(r => ((BaseResource)r).SetSupplier(projectId, quoterToUpdate.Name));
                    resourcesToUpdate.AddRange(matchingComparisonResources);
                }

                // Lines with a calculated rate source take their supplier from the calculator
                // rather than directly from a quoter, so they need a separate pass.
                var calculatedQuoteLines = selectedQuoter.QuoteLines.Where(quoteLine => quoteLine.IsCalculatedRateSource()).ToArray();
                if (calculatedQuoteLines.Any())
                {
                    // The calculation runs after RenameQuoter above, so the DisplayName values it
                    // returns already reflect the new name. Guid.Empty is passed through unchanged
                    // as the second argument.
                    var calculatedRateSources = _rateSourceCalculator.GetCalculatedRateSources(comparison.QuoterList.Quoters, Guid.Empty);
                    // Keeps only the calculated lines whose computed rate source is the quoter
                    // that was just renamed.
                    var quotationResourcesToUpdate = calculatedQuoteLines.Where(quoteLine => calculatedRateSources.GetForItemAndTypeId(quoteLine.QuotationResourceId, quoteLine.QuoterId).RateSourceId == quoterToUpdate.Id).ToArray();
                    if (quotationResourcesToUpdate.Any())
                    {
                        foreach (var quoteLine in quotationResourcesToUpdate)
                        {
                            // First throws InvalidOperationException if no quotation resource in
                            // the comparison has the line's QuotationResourceId.
                            var resourceId = comparison.Resources.First(quotationResource =>
                                    quotationResource.Id == quoteLine.QuotationResourceId)
                                .ResourceId;
                            var resource = resourceSchedule.GetResourceOfType<BaseResource>(resourceId);
                            var supplier = calculatedRateSources.GetForItemAndTypeId(quoteLine.QuotationResourceId, quoteLine.QuoterId);
                            resource.SetSupplier(projectId, supplier.DisplayName);
                            resourcesToUpdate.Add(resource);
                        }
                    }
                }

                // One ResourcesUpdated fact is raised per renamed quoter, and only when at least
                // one resource changed. The null argument and the false flag are passed through as
                // given.
                if (resourcesToUpdate.Any())
                {
                    DomainFacts.Raise(
                        new ResourcesUpdated(
                            projectId, null,
                            resourcesToUpdate.Select(r => new UpdateResourceMetadata(r, false)).ToArray()));
                }
            }
        }

        return new UpdateQuoterNameResponse();
    }

    /// <summary>
    /// Uses the same per-comparison grouping as the other quoter updates. An unknown quoter Id
    /// throws and stops the rest of the request; the notes are stored as given, without validation.
    /// </summary>
    public UpdateQuoterNotesResponse UpdateQuoterNotes(Guid projectId, List<UpdateQuoterNotesRequestDto> requests)
    {
        var writableQuotationComparisonModels =
            _quotationComparisonControllerService.GetForWrite(projectId, UnitOfWork);

        foreach (var comparisonGroup in requests.GroupBy(request => request.ComparisonId))
        {
            var comparison = writableQuotationComparisonModels.TryGetQuotationComparison(comparisonGroup.Key);
            foreach (var updateRequest in comparisonGroup)
            {
                var quoterToUpdate =
                    comparison.QuoterList.Quoters.FirstOrDefault(q => q.Id == updateRequest.Id);
                if (quoterToUpdate == null)
                {
                    throw new QuotationComparisonQuoterNotFoundException(updateRequest.Id, comparison.Name);
                }

                quoterToUpdate.UpdateNotes(projectId, comparison.Id, updateRequest.Notes);
            }
        }

        return new UpdateQuoterNotesResponse();
    }

    /// <summary>
    /// Update a quoter factor.
    /// </summary>
    /// <param name="projectId">The project Id.</param>
    /// <param name="requests">The quoter factor update requests.</param>
    /// <exception cref="QuotationComparisonQuoterNotFoundException">
    /// Thrown when the quotation comparison does not contain a quoter with given Id.
    /// </exception>
    public UpdateQuoterFactorResponse UpdateQuoterFactor(Guid projectId,
        List<UpdateQuoterFactorRequestDto> requests)
    {
        var writableQuotationComparisonModels =
            _quotationComparisonControllerService.GetForWrite(projectId, UnitOfWork);

        foreach (var comparisonGroup in requests.GroupBy(request => request.ComparisonId))
        {
            var comparison = writableQuotationComparisonModels.TryGetQuotationComparison(comparisonGroup.Key);
            foreach (var updateRequest in comparisonGroup)
            {
                var quoterToUpdate =
                    comparison.QuoterList.Quoters.FirstOrDefault(q => q.Id == updateRequest.Id);
                if (quoterToUpdate == null)
                {
                    throw new QuotationComparisonQuoterNotFoundException(updateRequest.Id, comparison.Name);
                }

                quoterToUpdate.UpdateFactor(projectId, comparison.Id, updateRequest.Factor);
                // A quoter that is the selected quote is moved to the selected-but-not-confirmed
                // state after its factor changes. Quoters that are not selected only receive the
                // new factor.
                if (quoterToUpdate.SelectedQuote)
                {
                    quoterToUpdate.SetAsSelectedQuoteNotConfirmed(projectId, comparison.Id);
                }
            }
        }

        return new UpdateQuoterFactorResponse();
    }

    /// <summary>
    /// Process the request to auto create resources for a quotation comparison.
    /// </summary>
    /// <param name="projectId">The project Id.</param>
    /// <param name="quotationComparisonId">The quotation comparison Id.</param>
    /// <param name="directItems">The direct cost schedule items to create resources for.</param>
    /// <param name="overheadItems">The overhead cost schedule items to create resources for.</param>
    public AutoCreateResourceResponse AutoCreateResource(Guid projectId, Guid quotationComparisonId,
        IEnumerable<CreateResourceCostScheduleRequestDto> directItems, IEnumerable<CreateResourceCostScheduleRequestDto> overheadItems, bool insertingResources, int lastLineNumber, Guid requestLockScope, int clientId)
    {
        // Holds one QuotationComparisonResourceDto per created resource, in creation order, and is
        // shared by both the direct and the overhead pass.
        var results = new List<QuotationComparisonResourceDto>();

        var comparison =
            _quotationComparisonControllerService.GetForWrite(projectId, UnitOfWork)
                .TryGetQuotationComparison(quotationComparisonId);

        var directCostSchedule = _directCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
        var overheadCostSchedule = _overheadCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
        var resource = _resourceRepository.GetForWrite(
            projectId,
            UnitOfWork);

        // Every resource schedule item is cast to IName, so an item that does not implement it
        // causes an InvalidCastException.
        var resourceNames = resource.ItemsById.Values
            .Select(item => ((IName)item).Name)
            .ToList();

        var currency = _projectPropertiesDomainService.GetCurrencyProperties(projectId)
            .ProjectBaseCurrency;

        var resources = new List<IUpdatableBaseResource>();

        var costEstimateIds = directCostSchedule.ItemsById.Values.Select(item => item.CostEstimateId).ToHashSet();
        var directItemsCostEstimatesById = _directCostEstimatesUpdateDomainService.GetCostEstimatesByIdForUpdating(projectId, costEstimateIds);

        costEstimateIds = overheadCostSchedule.ItemsById.Values.Select(item => item.CostEstimateId).ToHashSet();
        var overheadCostEstimatesById = _overheadCostEstimatesUpdateDomainService.GetCostEstimatesByIdForUpdating(projectId, costEstimateIds);

        // The project's uppercase flag is read once here and passed down to every ProcessRequest
        // call.
        var forceNamesToUpper = _projectRepository.GetForRead(projectId).EnforceUppercaseResourceNames;

        // Adding the comparison name to the list given to ToUniqueString makes the comparison's
        // own name count as already in use.
        resourceNames.Add(comparison.Name);

        // Keys are Guid? so that a request's nullable FolderId can be looked up directly, without
        // unwrapping it.
        var categoryFolders = resource.CategoryFolders.ToDictionaryWithCapacity(item => item?.Id);
        // The fallback folder is the root folder (ParentId Guid.Empty) named after
        // ResourceType.Other's description. First throws if no such folder exists, and this
        // happens before any resource is created.
        var defaultFolder = categoryFolders.First(folder => folder.Value.ParentId == Guid.Empty && folder.Value.Name == ResourceType.Other.ToDescription()).Value;

        // Direct items are processed first. The passes have to run in this order because the
        // overhead pass derives its starting line number from the number of direct results.
        this.ProcessAutoCreateRequestItems(directItems, categoryFolders, defaultFolder, projectId, directCostSchedule.ItemsById, directItemsCostEstimatesById, comparison, currency, resource, resourceNames, resources, results, insertingResources, forceNamesToUpper, lastLineNumber);
        // When inserting, the overhead pass starts after all direct results. With lastLineNumber
        // 10 and 3 direct items, the direct results get 11, 12 and 13, and overhead numbering
        // starts from 13, so the first overhead item gets 14. When not inserting, every result
        // gets lastLineNumber.
        this.ProcessAutoCreateRequestItems(overheadItems, categoryFolders, defaultFolder, projectId, overheadCostSchedule.ItemsById, overheadCostEstimatesById, comparison, currency, resource, resourceNames, resources, results, insertingResources, forceNamesToUpper, insertingResources ? lastLineNumber + results.Count : lastLineNumber);

        // Raised once for the resources created in both passes. If any item throws, the method
        // exits before this fact or the message is produced.
        DomainFacts.Raise(new ResourcesCreated(projectId, resources.ToArray(), requestLockScope));
        // The last argument is true when at least one direct or overhead item was not added into a
        // cost estimate and so had the resource set on the item itself.
        UnitOfWork.QueueMessage(
            new ResourcesAutoCreatedByQuotationComparisonMessage(projectId, requestLockScope, results.ToArray(),
                directItems.Concat(overheadItems).Any(item => !item.AddInCostEstimate))
            {
                ClientId = clientId
            });

        return new AutoCreateResourceResponse();
    }

    private void ProcessAutoCreateRequestItems<TCostScheduleItemType>(IEnumerable<CreateResourceCostScheduleRequestDto> dto,
        Dictionary<Guid?, IUpdatableResourceFolder> categoryFolderDictionary,
        IUpdatableResourceFolder defaultFolder,
        Guid projectId,
        IDictionary<Guid, TCostScheduleItemType> itemById,
        IDictionary<Guid, IUpdatableCostEstimate> costEstimatesById,
        IQuotationComparisonDomainModel quotationComparison,
        string currency,
        ResourceSchedule resource,
        List<string> resourceNames,
        List<IUpdatableBaseResource> resourcesAdded,
        List<QuotationComparisonResourceDto> result,
        bool insertingResources,
        bool forceNamesToUpper,
        int lineNumber) where TCostScheduleItemType : ICostScheduleItem
    {
        // The lambda captures lineNumber, and passing it by ref to ProcessRequest makes the
        // increments carry from item to item within this pass. They do not flow back to the
        // caller, which is why AutoCreateResource computes the overhead start from results.Count.
        dto.ForEach(request =>
        {
            // A missing FolderId, or one that matches no category folder, silently falls back to
            // the default folder.
            if (!request.FolderId.HasValue || !categoryFolderDictionary.TryGetValue(request.FolderId, out var targetFolder))
            {
                targetFolder = defaultFolder;
            }

            ProcessRequest(projectId, request, itemById, costEstimatesById, quotationComparison,
                targetFolder, currency, resource, resourceNames, resourcesAdded, result, insertingResources, forceNamesToUpper, ref lineNumber);
        });
    }

    /// <summary>
    /// Process an request.
    /// </summary>
    /// <param name="request">The request.</param>
    /// <param name="costScheduleItemsLookup">The lookup of cost schedule items by Id to process.</param>
    /// <param name="costEstimatesById">The cost estimates lookup by Id.</param>
    /// <param name="quotationComparision">The quotation comparison.</param>
    /// <param name="folder">The folder to create the resources in.</param>
    /// <param name="currencyCode">The Project base currency.</param>
    /// <param name="resourceSchedule">The resource schedule.</param>
    /// <param name="resourceNames">List of resource names already existing.</param>
    /// <param name="resources">List of resource added.</param>
    /// <exception cref="ExpertEstimationException">
    /// Thrown when the cost schedule item does not exist.
    /// </exception>
    /// <exception cref="QuotationComparisonAutoCreateResourceCostScheduleItemReadOnlyException">
    /// Thrown when the cost schedule item is read only.
    /// </exception>
    /// <exception cref="QuotationComparisonAutoCreateResourceCostScheduleItemIsProvisionalSumException">
    /// Thrown when the cost schedule item is a provisional sum.
    /// </exception>
    /// <exception cref="QuotationComparisonAutoCreateResourceCostScheduleItemNoQuantityException">
    /// Thrown when the cost schedule item has no quantity.
    /// </exception>
    /// <exception cref="QuotationComparisonAutoCreateResourceCostScheduleItemIsSummationException">
    /// Thrown when the cost schedule item has a non contributing formula.
    /// </exception>
    /// <exception cref="QuotationComparisonAutoCreateResourceCostScheduleItemHasItemResourceException">
    /// Thrown when the schedule item has a item resource already.
    /// </exception>
    /// <exception cref="QuotationComparisonAutoCreateResourceCostScheduleItemHasItemMatrixItemException">
    /// Thrown when the direct cost schedule item has a matrix item.
    /// </exception>
    protected internal void ProcessRequest<TCostScheduleItemType>(
        Guid projectId,
        CreateResourceCostScheduleRequestDto request,
        IDictionary<Guid, TCostScheduleItemType> costScheduleItemsLookup,
        IDictionary<Guid, IUpdatableCostEstimate> costEstimatesById,
        IQuotationComparisonDomainModel quotationComparision,
        IUpdatableResourceFolder folder,
        string currencyCode,
        ResourceSchedule resourceSchedule,
        List<string> resourceNames,
        List<IUpdatableBaseResource> resources,
        List<QuotationComparisonResourceDto> results,
        bool insertingResources,
        bool forceNameUppercase,
        ref int lineNumber) where TCostScheduleItemType : ICostScheduleItem
    {
        // The Id is looked up only in the schedule for this pass, so a direct item's Id sent as an
        // overhead request fails here.
        if (!costScheduleItemsLookup.TryGetValue(request.ScheduleId, out var item))
        {
            throw new ExpertEstimationException("Cost schedule item does not exist.");
        }

        // The read-only map is rebuilt for every request. All checks run before anything is
        // created, so an invalid item adds no resource.
        VerifyParameters(item, request, GetReadOnlyStatusByState(projectId));

        var sources = _projectSourceQueryDomainService.GetProjectSource(projectId);
        // Every resource user column starts with an empty string value for the new resource.
        var resourceUserColumnValues = this._projectRepository
            .GetForRead(projectId)
            .ProjectUserColumns.ResourceUserColumns.ToDictionaryWithCapacity(k => k.Id, _ => string.Empty);

        string name = quotationComparision.Name.ToUniqueString(resourceNames);
        if (forceNameUppercase)
        {
            name = name.ToUpper();
        }

        // The folder name is parsed case-insensitively as a ResourceType, so a folder named
        // "labour" maps to Labour if that member exists. Any folder name that does not parse gives
        // Other.
        if (!Enum.TryParse<ResourceType>(folder.Name, true, out var type))
        {
            type = ResourceType.Other;
        }

        // The description and unit are copied from the schedule item. The 0 and 1.0M arguments are
        // passed as literals.
        var resource = resourceSchedule.AddBaseResource(name, type, folder.Id, item.Description,
            item.Unit, 0, currencyCode, sources, resourceUserColumnValues, 1.0M);
        resourceNames.Add(name);
        resources.Add(resource);

        // When inserting, the line number is pre-incremented: a lineNumber of 10 records 11 and
        // leaves lineNumber at 11 for the next item. The quoted quantity is the item's quantity.
        results.Add(new QuotationComparisonResourceDto(Guid.NewGuid(), resource.Id, item.Quantity,
            insertingResources ? ++lineNumber: lineNumber));

        // When AddInCostEstimate is set, a new line in the item's cost estimate points at the
        // resource. If no estimate is found for the item's CostEstimateId, nothing links the
        // resource to the item.
        if (request.AddInCostEstimate)
        {
            var costEstimate = costEstimatesById.GetValueOrDefault(item.CostEstimateId);
            if (costEstimate != null)
            {
                // The returned line is cast to CostEstimateLine, so AddLine must return that
                // concrete type.
                var line = (CostEstimateLine)costEstimate.AddLine(projectId);
                DomainFacts.Raise(new CostEstimateLinesAdded(projectId, new[] { line }));

                line.SetResource(resource.Id);
                // Estimates that represent a total get the "#QTY" formula on the new line; any
                // other estimate gets a fixed quantity of 1.
                if (costEstimate.EstimateRepresents == EstimateRepresents.Total)
                {
                    line.SetFormula("#QTY");
                }
                else
                {
                    line.SetQuantity(1);
                }
            }
        }
        else
        {
            // Without AddInCostEstimate the resource is attached directly to the item. This is why
            // VerifyParameters rejects an item that already has a resource only on this path.
            item.SetResource(projectId, resource.Id);
        }

        // Raised for the schedule item on both paths, including when only its cost estimate gained
        // a line.
        DomainFacts.Raise(new ShardChanged(item));
    }

    /// <summary>
    /// Maps each item state to whether it is read-only. Unfinished is never read-only, and the
    /// other two states follow the project's workflow settings.
    /// </summary>
    private Dictionary<CostScheduleItemState, bool> GetReadOnlyStatusByState(Guid projectId)
    {
        var workflowProperties = _projectPropertiesDomainService.GetProjectWorkflowProperties(projectId);

        return new Dictionary<CostScheduleItemState, bool>
        {
            { CostScheduleItemState.Unfinished, false },
            { CostScheduleItemState.Check, workflowProperties.CheckCostEstimatesAreReadOnly },
            { CostScheduleItemState.Finished, workflowProperties.FinishedCostEstimatesAreReadOnly }
        };
    }

    protected internal void VerifyParameters(ICostScheduleItem item,
        CreateResourceCostScheduleRequestDto request, Dictionary<CostScheduleItemState, bool> readOnlyStatusByState)
    {
        // The dictionary indexer throws KeyNotFoundException for any ItemState other than the
        // three mapped states.
        if (readOnlyStatusByState[item.ItemState])
        {
            // The checks run in a fixed order and the first failure throws, so a read-only
            // provisional item reports read-only. Each exception carries the item's line number
            // and, except for the matrix case, whether the item is direct.
            throw new QuotationComparisonAutoCreateResourceCostScheduleItemReadOnlyException(item.LineNumber,
                item is IDirectCostScheduleItem);
        }

        if (item.Mode == CostScheduleItemMode.Provisional)
        {
            throw new QuotationComparisonAutoCreateResourceCostScheduleItemIsProvisionalSumException(
                item.LineNumber, item is IDirectCostScheduleItem);
        }

        // Only a null quantity is rejected; a quantity of zero passes.
        if (item.Quantity == null)
        {
            throw new QuotationComparisonAutoCreateResourceCostScheduleItemNoQuantityException(item.LineNumber,
                item is IDirectCostScheduleItem);
        }

        if (item.IsNonContributingFormula)
        {
            throw new QuotationComparisonAutoCreateResourceCostScheduleItemIsSummationException(
                item.LineNumber,
                item is IDirectCostScheduleItem);
        }

        if (!request.AddInCostEstimate)
        {
            if (item.ResourceId != null)
            {
                throw new QuotationComparisonAutoCreateResourceCostScheduleItemHasItemResourceException(
                    item.LineNumber, item is IDirectCostScheduleItem);
            }
        }

        // The matrix-item check applies only to direct cost schedule items.
        if (item is IDirectCostScheduleItem directItem)
        {
            if (directItem.MatrixItemIdentifier != null)
            {
                throw new QuotationComparisonAutoCreateResourceCostScheduleItemHasItemMatrixItemException(
                    item.LineNumber);
            }
        }
    }

    public UpdateQuotationComparisonDescriptionResponse UpdateQuotationComparisonDescriptions(
        Guid projectId,
        List<UpdateDescriptionRequestDto> requests)
    {
        var quotationComparisons =
            _quotationComparisonControllerService.GetForWrite(projectId, UnitOfWork);

        // Descriptions are set in request order without validation, so if the same Id appears
        // twice the last description wins.
        requests.ForEach(i 
            => quotationComparisons.TryGetQuotationComparison(i.Id).SetDescription(projectId, i.Description));

        return new UpdateQuotationComparisonDescriptionResponse();
    }

    /// <summary>
    /// The dtos are the complete desired set of the comparison's quotation resources. Entries
    /// matched by Id are modified, unmatched dtos are added, and existing entries absent from the
    /// dtos are removed.
    /// </summary>
    public UpdateQuotationResourcesResponse UpdateQuotationResources(
        Guid projectId,
        Guid comparisonId,
        List<QuotationComparisonResourceDto> dtos)
    {
        var resourceSchedule = _resourceRepository.GetForWrite(projectId, UnitOfWork);

        // Holds the distinct schedule resource Ids that the dtos reference.
        var resourceIdsByQuotationResourceId = dtos.Select(dto => dto.ResourceId).ToHashSet();
        var resources = resourceSchedule.ItemsById.TryGetMany(resourceIdsByQuotationResourceId).ToArray();
        var resourcesById = resources.Cast<IBaseResource>().ToDictionaryWithCapacity(resource => resource.Id);
        // All three checks run before the comparison is loaded for write, so a rejected request
        // modifies nothing.
        EnsureResourcesAreNotGroupResources(resources);
        EnsureResourcesDoNotHaveExcelLinks(resources);
        EnsureResourcesAreNotUsedInOtherQuotations(projectId, comparisonId, resourcesById);

        var quotationComparison = _quotationComparisonControllerService
            .GetForWrite(projectId, UnitOfWork)
            .TryGetQuotationComparison(comparisonId);

        // Two snapshots are taken. The list is trimmed down to the leftovers to remove, and the
        // array keeps the state before the update for UpdateResourceQuoteStatus and the
        // QuotationResourceUpdated fact.
        var existingQuotationResources = quotationComparison.Resources.ToList();
        var existingCopyOfComparisonQuotationResources = quotationComparison.Resources.ToArray();
        var quotationResourcesToAdd = new List<IQuotationComparisonResourceDomainModel>();
        var quotationResourcesToModify =
            new List<KeyValuePair<IQuotationComparisonResourceDomainModel, QuotationComparisonResourceDto>>();

        foreach (var dto in dtos)
        {
            var existingQuotationResource = existingQuotationResources.FirstOrDefault(i =>
                i.Id == dto.Id);

            if (existingQuotationResource == null)
            {
                quotationResourcesToAdd.Add(new QuotationComparisonResourceDomainModel(dto.Id, dto.ResourceId,
                    dto.QuotedQuantity, dto.LineNumber));
            }
            else
            {
                quotationResourcesToModify.Add(
                    new KeyValuePair<IQuotationComparisonResourceDomainModel, QuotationComparisonResourceDto>(
                        existingQuotationResource, dto));

                // Removing each matched entry leaves only the resources missing from the request
                // in existingQuotationResources.
                existingQuotationResources.Remove(existingQuotationResource);
            }
        }

        var quotationComparisonResourcesToRemove = existingQuotationResources.ToList();

        // SingleOrDefault throws InvalidOperationException if more than one original-values quoter
        // exists; when none exists, the specific exception below is thrown.
        var shouldBeOriginalValuesQuoter = quotationComparison.QuoterList.Quoters.SingleOrDefault(quoter => quoter.IsOriginalValuesQuoter);

        if (shouldBeOriginalValuesQuoter == null)
        {
            throw new QuotationComparisonOriginalValuesQuoterNotFoundException(quotationComparison.Name);
        }

        var quotationResourceLookup = quotationComparison.Resources.ToDictionaryWithCapacity(i => i.Id);
        // The original-values quote lines are captured, keyed by schedule resource Id, before any
        // removal so the fact can carry the earlier values. A quote line whose QuotationResourceId
        // is not in the lookup makes the indexer throw.
        var existingOriginalValueQuotes =
            shouldBeOriginalValuesQuoter!.QuoteLines.ToDictionaryWithCapacity(i => quotationResourceLookup[i.QuotationResourceId].ResourceId);

        // The order of steps is remove, modify, add, then validate, so the checks see the final
        // set and ignore line numbers held by removed entries.
        quotationComparison.RemoveQuotationResources(projectId, quotationComparisonResourcesToRemove);

        quotationResourcesToModify.ForEach(
            i =>
            {
                i.Key.SetLineNumber(projectId, i.Value.LineNumber, quotationComparison.Id);
                i.Key.SetQuotedQuantity(projectId, i.Value.QuotedQuantity, quotationComparison.Id);
                i.Key.SetLinkedResourceId(projectId, i.Value.ResourceId, quotationComparison.Id);
            });

        var currency = _projectPropertiesDomainService.GetCurrencyProperties(projectId).ProjectBaseCurrency;
        quotationComparison.AddQuotationResources(projectId, quotationResourcesToAdd.ToArray(), currency,
            resourcesById);

        // Only modified entries go through Validate. Added entries are checked only by the
        // duplicate-resource test below.
        quotationResourcesToModify.ForEach(i =>
        {
            Validate(i.Key, quotationComparison, resourceSchedule.ItemsById.Values);
        });

        // After all changes, a schedule resource referenced by more than one quotation resource
        // aborts the update, and the names of every such resource are reported.
        var duplicatedResourceIds = quotationComparison
            .Resources
            .GroupBy(i => i.ResourceId)
            .Where(i => i.Count() > 1)
            .Select(i => i.Key)
            .ToHashSet();

        if (duplicatedResourceIds.Any())
        {
            var duplicateResourceNames = resourceSchedule.ItemsById
                .TryGetMany(duplicatedResourceIds)
                .Select(r => r.Name)
                .ToArray();
            throw new QuotationComparisonDuplicateResourcesInComparisonException(quotationComparison.Name,
                duplicateResourceNames);
        }

        var newCopyOfComparisonQuotationResources = quotationComparison.Resources.ToArray();
        // This passes a fresh snapshot of the final resources, equal in content to
        // newCopyOfComparisonQuotationResources.
        UpdateResourceQuoteStatus(projectId, comparisonId, resourceSchedule,
            existingCopyOfComparisonQuotationResources, quotationComparison.Resources.ToArray());
        DomainFacts.Raise(new QuotationResourceUpdated(projectId, comparisonId,
            existingCopyOfComparisonQuotationResources, newCopyOfComparisonQuotationResources, existingOriginalValueQuotes));

        return new UpdateQuotationResourcesResponse();
    }

    /// <summary>
    /// Scans every other comparison read-only and throws at the first resource that one of them
    /// already uses, naming both the resource and that comparison.
    /// </summary>
    private void EnsureResourcesAreNotUsedInOtherQuotations(Guid projectId, Guid comparisonId, Dictionary<Guid, IBaseResource> includedResources)
    {
        var comparisons = _quotationComparisonControllerService.GetForRead(projectId);

        foreach (var comparison in comparisons)
        {
            if (comparison.Id == comparisonId)
            {
                continue;
            }

            foreach (var comparisonResource in comparison.Resources)
            {
                if (includedResources.TryGetValue(comparisonResource.ResourceId, out IBaseResource? foundResource))
                {
                    throw new QuotationComparisonResourceAlreadyExistsInOtherComparisonException(foundResource.Name, comparison.Name);
                }
            }
        }
    }

    /// <summary>
    /// Group resources are excluded, the rest are cast to IBaseResource and filtered on
    /// BaseRateExcelCellIdentifier. Any names that remain are joined with commas into one
    /// exception, so all offending resources are reported at once.
    /// </summary>
    private static void EnsureResourcesDoNotHaveExcelLinks(IUpdatableResource[] includedResources)

    {
        var namesOfGroupResources = includedResources
            .Where(resource => resource.ResourceType != ResourceType.Group)
            .Cast<IBaseResource>()
            .WithoutNullElements(i => i.BaseRateExcelCellIdentifier)
            .Select(resource => resource.Name)
            .ToArray();

        if (namesOfGroupResources.Any())
        {
            throw new QuotationComparisonResourcesWithBaseRateExcelLinksCannotBeAssignedToComparisonException(string.Join(",", namesOfGroupResources));
        }
    }

    /// <summary>
    /// Every group resource in the set is reported together in a single exception, with the names
    /// comma-separated.
    /// </summary>
    private static void EnsureResourcesAreNotGroupResources(IUpdatableResource[] includedResources)
    {
        var namesOfGroupResources = includedResources
                                    .Where(resource => resource.ResourceType == ResourceType.Group)
                                    .Select(groupResource => groupResource.Name)
                                    .ToArray();

        if (namesOfGroupResources.Any())
        {
            throw new QuotationComparisonGroupResourceCannotBeAssignedToComparisonException(
                string.Join(",", namesOfGroupResources));
        }
    }

    public UpdateQuotationCostEstimateResponse UpdateCostEstimate(Guid projectId, Guid quotationComparisonId,
        Guid quoterId,
        UpdateCostEstimateDto costEstimateDto)
    {
        var quotationComparison =
            _quotationComparisonControllerService
                .GetForWrite(projectId, UnitOfWork)
                .TryGetQuotationComparison(quotationComparisonId);

        // SingleOrDefault throws InvalidOperationException if two quoters share the Id; a missing
        // quoter throws the not-found exception.
        var quoter = quotationComparison.QuoterList.Quoters.SingleOrDefault(q => q.Id == quoterId);
        if (quoter == null)
        {
            throw new QuotationComparisonQuoterNotFoundException(quoterId, quotationComparison.Name);
        }

        // The quoter's cost estimate lines are replaced as a whole from the dto's mode and lines
        // rather than merged.
        quoter.ResetCostEstimateLines(projectId, costEstimateDto.Mode, costEstimateDto.Lines, quoter.Id);
        
        return new UpdateQuotationCostEstimateResponse();
    }

    /// <summary>
    /// Saves the changes to the quotation comparison managed defines.
    /// </summary>
    /// <param name="projectId">The project id which contains the quotation comparison and resource.</param>
    /// <param name="comparisonId">The quotation comparison id.</param>
    /// <param name="quoterId">The quoter id.</param>
    /// <param name="data">The changes to apply.</param>
    public SaveManagedDefinesForQuotationComparisonResponse SaveManagedDefines(Guid projectId, Guid comparisonId,
        Guid quoterId, ManagedDefineListDto data)
    {
        var response = new SaveManagedDefinesForQuotationComparisonResponse();

        var comparison =
            _quotationComparisonControllerService
                .GetForWrite(projectId, UnitOfWork)
                .TryGetQuotationComparison(comparisonId);

        var quoter = comparison.QuoterList.Quoters.FirstOrDefault(q => q.Id == quoterId);
        
        // A missing quoter is reported as a rejection reason in the response instead of being
        // thrown, and no facts are raised.
        if (quoter == null)
        {
            response.ReasonsWhySaveWasRejected = new List<string> { QuoterNotFoundErrorMessage.FormatWith(quoterId) };
            return response;
        }
        
        quoter.IndependentCostEstimate.ManagedDefines.UpdateManagedDefines(data.ManagedDefines);
        // Raised only after the defines have been updated, followed by a second fact that carries
        // the quoter's updated managed defines.
        DomainFacts.Raise(new ManagedDefinesUpdated(projectId, true, ScheduledCalculationType.QuotationComparisons));
        DomainFacts.Raise(new QuotationComparisonIndependentCostEstimateManagedDefinesChanged(projectId, comparisonId, quoter.Id, quoter.IndependentCostEstimate.ManagedDefines));

        return response;
    }

    private void Validate(
        IQuotationComparisonResourceDomainModel quotationComparisonResource,
        IQuotationComparisonDomainModel quotationComparisonDomainModel,
        IEnumerable<IUpdatableResource> resources)
    {
        // The linked resource must still exist in the resource schedule.
        if (resources.None(i => i.Id == quotationComparisonResource.ResourceId))
        {
            throw new QuotationComparisonResourceForResourceIdDoesNotExistException(
                quotationComparisonDomainModel.Name, quotationComparisonResource.ResourceId);
        }

        // Line numbers start at 1, so zero and negative values are rejected.
        if (quotationComparisonResource.LineNumber <= 0)
        {
            throw new QuotationComparisonResourceOrderNumberLessThanOneException(
                quotationComparisonDomainModel.Name);
        }

        // The count includes the resource being checked, so any count above 1 means another
        // quotation resource in the comparison shares its line number.
        if (quotationComparisonDomainModel.Resources.Count(qr =>
                qr.LineNumber == quotationComparisonResource.LineNumber) > 1)
        {
            throw new QuotationComparisonDuplicateOrderNumberInComparisonException(
                quotationComparisonResource.LineNumber, quotationComparisonDomainModel.Name);
        }
    }

    private void UpdateResourceQuoteStatus(Guid projectId, Guid quoteComparisonId, ResourceSchedule resourceSchedule,
        IQuotationComparisonResourceDomainModel[] previousCopyOfResources,
        IQuotationComparisonResourceDomainModel[] newCopyOfResources)
    {
        // Resources only in the previous set get a null QuoteComparisonId, and every resource in
        // the new set gets this comparison's Id. With previous {R1, R2} and new {R2, R3}, R1 is
        // cleared while R2 and R3 are set.
        var newResourceIds = newCopyOfResources.Select(newResource => newResource.ResourceId).ToHashSet();
        var previousResourceIds = previousCopyOfResources.Select(previousResource => previousResource.ResourceId).ToHashSet();

        var removedResources = previousResourceIds.Except(newResourceIds);

        var allAffectedResources = newResourceIds.Union(previousResourceIds).Distinct().ToArray();
        resourceSchedule.ItemsById
            .TryGetMany(allAffectedResources)
            .ForEach(i =>
        {
            // Items that are not IUpdatableBaseResource are skipped and keep their current
            // QuoteComparisonId.
            if ((i as IUpdatableBaseResource) == null)
            {
                return;
            }

            ((IUpdatableBaseResource)i).SetQuoteComparisonId(projectId, removedResources.Contains(i.Id) ? null : quoteComparisonId);
        });
    }
}
