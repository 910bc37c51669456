/*
 * Applies edits to a project's subcontractor comparisons: names and descriptions, subcontractor
 * fields, the schedule items a comparison covers, subcontractor items and their cost estimates,
 * and writing the selected subcontractor's results back to the direct cost schedule and resources.
 * Aggregates are loaded through the repositories, with the write accessors taking the shared
 * UnitOfWork, and changes are announced through DomainFacts. Any change to a comparison's item set
 * is set on the comparison first, then UpdateSubcontractorItems brings every subcontractor's items
 * in line with it. ApplySelectedSubcontractor reads stored calculation results, rewrites
 * quantities, cost estimates and resource quotes, and unquotes resources the comparison no longer
 * covers.
 */
#nullable disable
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.SubcontractorComparisonsAggregate;
using Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule;
using Calretec.ExpertEstimation.Domain.Facts.ManagedDefines;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Metadata;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Bases;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Domain.Translation.CostEstimates;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Dtos.ProjectManagement;
using Calretec.ExpertEstimation.Dtos.SubcontractorComparison;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Models.Calculation.Common;
using Calretec.ExpertEstimation.Services.Calculators.RateSource;
using Calretec.ExpertEstimation.WebServices.Resource;
using Calretec.ExpertEstimation.WebServices.Shared;
using Calretec.ExpertEstimation.WebServices.SubcontractorComparison;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    /// <summary>
    /// Domain service behind the update operations for subcontractor comparisons; the comparison
    /// repository and unit of work come from the base class.
    /// </summary>
    public sealed class SubcontractorComparisonUpdateDomainService : SubcontractorComparisonDomainServiceBase, ISubcontractorComparisonUpdateDomainService
    {
        /// <summary>
        /// Read-only source of stored comparison results, which ApplySelectedSubcontractor expects
        /// to hold an entry for the comparison and its selected subcontractor.
        /// </summary>
        private readonly ISubcontractorComparisonCalculationResultsRepository _subcontractorComparisonCalculationResultsRepository;
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly IResourceScheduleRepository _resourceScheduleRepository;
        /// <summary>
        /// Rescales a cost estimate from an old quantity to a new one; used when item quantities
        /// change and prorata is requested.
        /// </summary>
        private readonly IApplyProrata _prorataApplier;
        private readonly IBaseResourceCreationDomainService _baseResourceCreationDomainService;
        private readonly IProjectSourceQueryDomainService _projectSourceQueryDomainService;
        private readonly IProjectPropertiesDomainService _projectPropertiesDomainService;
        private readonly IDirectCostEstimatesQueryDomainService _directCostEstimatesQueryDomainService;
        private readonly IDirectCostEstimatesUpdateDomainService _directCostEstimatesUpdateDomainService;
        /// <summary>
        /// Built in the constructor rather than injected; resolves dependent rate sources for the
        /// selected subcontractor in ApplySelectedSubcontractor.
        /// </summary>
        private readonly RateSourceCalculator _rateSourceCalculator;

        public SubcontractorComparisonUpdateDomainService(
            IUnitOfWork unitOfWork, ISubcontractorComparisonRepository subcontractorComparisonRepository, 
            ISubcontractorComparisonCalculationResultsRepository subcontractorComparisonCalculationResultsRepository, 
            IDirectCostScheduleRepository directCostScheduleRepository, IResourceScheduleRepository resourceScheduleRepository, IApplyProrata prorataApplier, 
            IBaseResourceCreationDomainService baseResourceCreationDomainService, IProjectSourceQueryDomainService projectSourceQueryDomainService, IProjectPropertiesDomainService projectPropertiesDomainService, 
            IDirectCostEstimatesQueryDomainService directCostEstimatesQueryDomainService, IDirectCostEstimatesUpdateDomainService directCostEstimatesUpdateDomainService) : base(unitOfWork, subcontractorComparisonRepository)
        {
            _subcontractorComparisonCalculationResultsRepository = subcontractorComparisonCalculationResultsRepository;
            _directCostScheduleRepository = directCostScheduleRepository;
            _resourceScheduleRepository = resourceScheduleRepository;
            _prorataApplier = prorataApplier;
            _baseResourceCreationDomainService = baseResourceCreationDomainService;
            _projectSourceQueryDomainService = projectSourceQueryDomainService;
            _projectPropertiesDomainService = projectPropertiesDomainService;
            _directCostEstimatesQueryDomainService = directCostEstimatesQueryDomainService;
            _directCostEstimatesUpdateDomainService = directCostEstimatesUpdateDomainService;
            // The options receive two fixed label strings that are passed through as they stand.
            _rateSourceCalculator = new RateSourceCalculator(new RateSourceCalculatorOptions("Self Performing Subcontractor", "Subcontractor"));
        }

        /// <summary>
        /// Renames comparisons in one batch; each request is resolved against a single write-loaded
        /// aggregate for the project.
        /// </summary>
        public UpdateComparisonNamesResponse UpdateComparisonNames(Guid projectId, IReadOnlyCollection<UpdateNameRequestDto> requests)
        {
            var subcontractorComparisons = SubcontractorComparisonRepository.GetForWrite(projectId,UnitOfWork);

            foreach (var updateNameRequest in requests)
            {
                var subcontractorComparison = GetSubcontractorComparison(subcontractorComparisons, updateNameRequest.Id);
                // The new name is compared with exact string equality against every comparison in
                // the project, including the one being renamed; any match throws for the whole
                // call.
                if (subcontractorComparisons.Comparisons.Any(c => c.Name == updateNameRequest.Name))
                    throw new ExpertEstimationException("Subcontractor Comparison names must be unique");

                subcontractorComparison.SetName(projectId, updateNameRequest.Name);
            }

            return new UpdateComparisonNamesResponse();
        }

        /// <summary>
        /// Sets descriptions with no uniqueness rule; each request id must resolve to a comparison
        /// in the write-loaded aggregate.
        /// </summary>
        public UpdateComparisonDescriptionsResponse UpdateComparisonDescriptions(Guid projectId, IReadOnlyCollection<UpdateDescriptionRequestDto> requests)
        {
            var subcontractorComparisons = SubcontractorComparisonRepository.GetForWrite(projectId, UnitOfWork);

            foreach (var updateDescriptionRequest in requests)
            {
                var subcontractorComparison = GetSubcontractorComparison(subcontractorComparisons, updateDescriptionRequest.Id);
                subcontractorComparison.SetDescription(projectId, updateDescriptionRequest.Description);
            }

            return new UpdateComparisonDescriptionsResponse();
        }

        /// <summary>
        /// Applies only the fields flagged in each request's Fields value, so one request can
        /// change any combination of name, notes, factor and exclusion.
        /// </summary>
        public UpdateSubcontractorFieldsResponse UpdateSubcontractorFields(Guid projectId, UpdateSubcontractorFieldsRequestDto[] requests)
        {
            ISubcontractorComparison comparison = null;

            foreach (var req in requests)
            {
                // The comparison is looked up only for the first request and reused for the rest,
                // so all uniqueness and selection checks run against that comparison.
                comparison ??= GetSubcontractorComparison(projectId, req.ComparisonId);

                // The subcontractor itself is still looked up with each request's own comparison
                // id.
                var subcontractor = GetSubcontractor(projectId, req.ComparisonId, req.SubcontractorId);

                if (req.Fields.HasFlag(SubcontractorFields.Name))
                {
                    // Name uniqueness uses exact equality across all subcontractors in the
                    // comparison, including the one being renamed.
                    if (comparison.Subcontractors.Any(s => s.Name == req.Name))
                        throw new ExpertEstimationException("Subcontractor names must be unique");
                    subcontractor.SetName(projectId, req.Name);
                }

                if (req.Fields.HasFlag(SubcontractorFields.Notes))
                    subcontractor.SetNotes(projectId, req.Notes);

                if (req.Fields.HasFlag(SubcontractorFields.Factor))
                    subcontractor.SetFactor(projectId, req.Factor);

                if (req.Fields.HasFlag(SubcontractorFields.IsExcluded))
                {
                    // Only excluding is blocked for the selected subcontractor; setting IsExcluded
                    // to false always goes through.
                    if (req.IsExcluded && subcontractor.Id == comparison.SelectedSubcontractorId)
                        throw new ExpertEstimationException("Cannot exclude the selected subcontractor.");

                    subcontractor.SetIsExcluded(projectId, req.IsExcluded);
                }
            }

            return new UpdateSubcontractorFieldsResponse();
        }

        /// <summary>
        /// Records the chosen subcontractor only; nothing is written to the schedule or resources
        /// until ApplySelectedSubcontractor runs.
        /// </summary>
        public SelectSubcontractorResponse SelectSubcontractor(Guid projectId, Guid subcontractorComparisonId, Guid subcontractorId)
        {
            var comparison = GetSubcontractorComparison(projectId, subcontractorComparisonId);

            comparison.SetSelectedSubcontractorId(projectId, subcontractorId);

            return new SelectSubcontractorResponse();
        }

        /// <summary>
        /// Order matters: the selected subcontractor's results are written to the schedule and
        /// resources first, a direct cost schedule calculation is scheduled, then the comparison is
        /// marked confirmed.
        /// </summary>
        public ConfirmComparisonResponse ConfirmComparison(Guid projectId, Guid subcontractorComparisonId)
        {
            var comparison = GetSubcontractorComparison(projectId, subcontractorComparisonId);

            ApplySelectedSubcontractor(projectId, subcontractorComparisonId);

            UnitOfWork.ScheduleCalculation(projectId, ScheduledCalculationType.DirectCostSchedule, false);
            comparison.SetIsConfirmed(projectId, true);
            return new ConfirmComparisonResponse();
        }

        /// <summary>
        /// Flags schedule items as quoted or unquoted by comparing the comparison's current
        /// schedule item ids with those of originalItems.
        /// </summary>
        public void UpdateCostScheduleItems(Guid projectId, ISubcontractorComparison subcontractorComparison, IReadOnlyCollection<ISubcontractorComparisonItem> originalItems)
        {
            Guid[] costScheduleItemIds = subcontractorComparison.Items.Select(i => i.CostScheduleItemId).ToArray();
            // A null originalItems counts as empty, so every current item ends up flagged as
            // quoted.
            Guid[] originalCostScheduleItemIds = originalItems is null ? [] : originalItems.Select(i => i.CostScheduleItemId).ToArray();

            // Set difference in both directions: with current ids [A, B] and original ids [B, C],
            // A becomes quoted, C becomes unquoted and B is left alone.
            Guid[] toBeQuoted = costScheduleItemIds.Where(id => !originalCostScheduleItemIds.Contains(id)).ToArray();
            Guid[] toBeUnquoted = originalCostScheduleItemIds.Where(id => !costScheduleItemIds.Contains(id)).ToArray();

            // Returning here avoids loading the direct cost schedule for writing when nothing
            // changed.
            if (toBeQuoted.Length == 0 && toBeUnquoted.Length == 0) return;

            var costScheduleAggregate = _directCostScheduleRepository.GetForWrite(projectId, UnitOfWork);

            if (toBeQuoted.Length > 0)
                foreach (var quoted in costScheduleAggregate.ItemsById.TryGetMany(toBeQuoted))
                    quoted.SetIsQuoted(projectId, true);
            if (toBeUnquoted.Length > 0)
                foreach (var unQuoted in costScheduleAggregate.ItemsById.TryGetMany(toBeUnquoted))
                    unQuoted.SetIsQuoted(projectId, false);
        }

        /// <summary>
        /// Replaces the comparison's item set with one item per dto, so existing items not named by
        /// a dto are dropped, then rebuilds every subcontractor's items to match.
        /// </summary>
        public UpdateComparisonItemsResponse UpdateComparisonItems(Guid projectId, Guid subcontractorComparisonId, IReadOnlyCollection<SubcontractorComparisonCreationItemDto> dtos, bool copySelfPerformedCostEstimates)
        {
            var comparison = GetSubcontractorComparison(projectId, subcontractorComparisonId);

            // Builds the new items before SetItems so existing item ids, resources and prorata can
            // still be taken from the current items.
            var subcontractorComparisonItems = UpdateSubcontractorComparisonItems(projectId, dtos, comparison);

            comparison.SetItems(projectId, subcontractorComparisonItems.ToArray());

            // The copy flag controls whether schedule cost estimates are copied into subcontractor
            // items created for new comparison items.
            UpdateSubcontractorItems(projectId, comparison, copySelfPerformedCostEstimates);

            return new UpdateComparisonItemsResponse();
        }

        /// <summary>
        /// Adds one comparison item per schedule item id, each with a newly created resource, and
        /// returns the ids of the new items.
        /// </summary>
        public AddComparisonItemsResponse AddComparisonItems(Guid projectId, Guid comparisonId, IReadOnlyCollection<Guid> scheduleItemIds)
        {
            var comparison = GetSubcontractorComparison(projectId, comparisonId);

            var comparisonItems = comparison.Items.ToList();

            // Read-only snapshots supply schedule quantities, line numbers and existing resource
            // names for naming the new resources.
            var scheduleItemsById = _directCostScheduleRepository.GetForRead(projectId).ItemsById;
            var resourcesById = _resourceScheduleRepository.GetForRead(projectId).ItemsById;
            // This list grows as resources are created, so names made in the same call stay
            // distinct from one another as well as from existing resources.
            var resourceNames = resourcesById.Values.Select(resource => resource.Name).ToList();

            // ToArray runs the creation eagerly, so the resources exist and the items are fixed
            // before they are added and their ids read for the response.
            var comparisonItemDtos = scheduleItemIds.Select(scheduleItemId => CreateSubcontractorComparisonItem(projectId, comparisonId, scheduleItemId, comparison, scheduleItemsById, resourcesById, resourceNames)).ToArray();

            comparisonItems.AddRange(comparisonItemDtos);

            comparison.SetItems(projectId, comparisonItems);

            // Add the items to all the subcontractors in the comparison
            UpdateSubcontractorItems(projectId, comparison, false);

            return new AddComparisonItemsResponse { SubcontractorComparisonItemIds = comparisonItemDtos.Select(item => item.Id).ToArray() };
        }

        /// <summary>
        /// Ids not present on the comparison are ignored; the removed items come back as reinsert
        /// dtos so ReinsertComparisonItems can restore them with their original ids.
        /// </summary>
        public RemoveComparisonItemsResponse RemoveComparisonItems(Guid projectId, Guid comparisonId, IReadOnlyCollection<Guid> comparisonItemIds)
        {
            var comparison = GetSubcontractorComparison(projectId, comparisonId);

            // Get the set existing set
            var comparisonItems = comparison.Items.ToArray();

            // Work out the set items to be deleted
            var itemsToRemove = comparisonItems.Where(item => comparisonItemIds.Contains(item.Id)).ToArray();

            // Delete the items
            comparison.SetItems(projectId, comparisonItems.Except(itemsToRemove).ToArray());

            // Update the subcontractors, because an item has been deleted
            UpdateSubcontractorItems(projectId, comparison, false);

            // The reinsert dtos keep quantity, estimated quantity and resource, but the
            // subcontractor items dropped above are not part of them.
            return new RemoveComparisonItemsResponse { SubcontractorComparisonItems = ToDto(comparison, itemsToRemove) };
        }

        /// <summary>
        /// Turns removed comparison items into reinsert dtos that carry the owning comparison id
        /// alongside each item's fields.
        /// </summary>
        private static SubcontractorComparisonItemReinsertDto[] ToDto(
            ISubcontractorComparison comparison,
            ISubcontractorComparisonItem[] itemsToRemove)
        {
            return itemsToRemove.Select(
                item => new SubcontractorComparisonItemReinsertDto(
                    comparison.Id,
                    item.Id,
                    item.CostScheduleItemId,
                    item.ResourceId,
                    item.Quantity,
                    item.EstimatedQuantity))
                .ToArray();
        }

        /// <summary>
        /// Reverse of the overload above: builds comparison item entities from reinsert dtos,
        /// reusing each dto's item id and comparison id.
        /// </summary>
        private static SubcontractorComparisonItem[] ToDto(IReadOnlyCollection<SubcontractorComparisonItemReinsertDto> comparisonItemDtos)
        {
            return comparisonItemDtos
                .Select(
                    dto => new SubcontractorComparisonItem(
                        dto.SubcontractorComparisonItemId,
                        dto.SubcontractorComparisonId,
                        dto.CostScheduleItemId,
                        dto.ResourceId,
                        dto.Quantity,
                        dto.EstimatedQuantity))
                .ToArray();
        }

        /// <summary>
        /// Appends the items from the dtos to the comparison's current items and rebuilds the
        /// subcontractors, which get fresh default items for them.
        /// </summary>
        public ReinsertComparisonItemsResponse ReinsertComparisonItems(
            Guid projectId,
            Guid comparisonId,
            IReadOnlyCollection<SubcontractorComparisonItemReinsertDto> comparisonItemDtos)
        {
            var comparison = GetSubcontractorComparison(projectId, comparisonId);

            var comparisonItems = comparison.Items.ToList();

            // The restored items keep their original ids, so a remove followed by a reinsert
            // returns the same ids to the caller.
            var additions = ToDto(comparisonItemDtos);
            
            comparisonItems.AddRange(additions);

            // Add the items back to the subcontractor comparison
            comparison.SetItems(projectId, comparisonItems);

            // Update the subcontractors, because an item has been added
            UpdateSubcontractorItems(projectId, comparison, false);

            return new ReinsertComparisonItemsResponse { SubcontractorComparisonItemIds = additions.Select(item => item.Id).ToArray() };
        }

        /// <summary>
        /// Builds a resource name from the comparison name and the schedule item's line number,
        /// records it, and creates a new resource with it.
        /// </summary>
        private Guid CreateResourceForComparisonItem(
            Guid projectId,
            ISubcontractorComparison comparison,
            IDirectCostScheduleItem scheduleItem,
            IDictionary<Guid, IUpdatableResource> resourcesById,
            List<string> existingResourceNames)
        {
            var baseResourceName = $"{comparison.Name} Resource - Line {scheduleItem.LineNumber}".ToUniqueString(
                existingResourceNames,
                StringComparison.CurrentCultureIgnoreCase,
                " ({0})");

            // Adding the name here keeps later calls in the same batch from producing the same
            // name.
            existingResourceNames.Add(baseResourceName);

            // Passing no existing item always takes the create path of
            // GetOrCreateResourceIdForScheduleItem.
            return GetOrCreateResourceIdForScheduleItem(projectId, null, baseResourceName, resourcesById);
        }

        /// <summary>
        /// Unlike the other batch updates, a comparison that cannot be found does not stop the
        /// call: it adds an error message and moves to the next request.
        /// </summary>
        public UpdateSubcontractorComparisonFieldsResponse UpdateComparisonFields(Guid projectId, UpdateSubcontractorComparisonFieldsRequestDto[] requests)
        {
            var response = new UpdateSubcontractorComparisonFieldsResponse();

            foreach (var req in requests)
            {
                ISubcontractorComparison subContractorComparison;

                try
                {
                    // Any exception from the lookup is treated as not found; the message gets a
                    // fresh Guid as its id.
                    subContractorComparison = GetSubcontractorComparison(projectId, req.ComparisonId);
                }
                catch (Exception)
                {
                    response.ErrorMessages.Add(new ResponseMessage(Guid.NewGuid(), $"No Subcontractor Comparison found with Id: {req.ComparisonId}."));

                    continue;
                }

                // Name and description are set only when flagged; no uniqueness check is made on
                // the name here.
                if (req.Fields.HasFlag(SubcontractorComparisonFields.Name) && subContractorComparison is not null)
                {
                    subContractorComparison.SetName(projectId, req.Name);
                }

                if (req.Fields.HasFlag(SubcontractorComparisonFields.Description) && subContractorComparison is not null)
                {
                    subContractorComparison.SetDescription(projectId, req.Description);
                }
            }

            return response;
        }

        /// <summary>
        /// Maps each dto to a comparison item, matching existing items by schedule item id so their
        /// ids and resources carry over.
        /// </summary>
        private List<ISubcontractorComparisonItem> UpdateSubcontractorComparisonItems(
            Guid projectId,
            IReadOnlyCollection<SubcontractorComparisonCreationItemDto> dtos,
            ISubcontractorComparison comparison)
        {
            // Keyed by schedule item id, which assumes each schedule item appears at most once
            // among the comparison's items.
            var existingComparisonItemsByScheduleItemId = comparison.Items
                .ToDictionaryWithCapacity(i => i.CostScheduleItemId);

            var items = new List<ISubcontractorComparisonItem>();

            // Resource snapshot used to find and rename existing resources and to reject duplicate
            // names for new ones.
            var resourcesById = _resourceScheduleRepository.GetForRead(projectId).ItemsById;

            foreach (var dto in dtos)
            {
                var newItem = CreateNewSubcontractorComparisonItem(projectId, comparison, existingComparisonItemsByScheduleItemId, dto, resourcesById);

                items.Add(newItem);
            }

            return items;
        }

        /// <summary>
        /// Keeps the existing item's id when the schedule item is already covered, otherwise makes
        /// a new id, and resolves or creates the item's resource.
        /// </summary>
        private SubcontractorComparisonItem CreateNewSubcontractorComparisonItem(
            Guid projectId,
            ISubcontractorComparison comparison,
            IDictionary<Guid, ISubcontractorComparisonItem> comparisonItemsByScheduleItemId,
            SubcontractorComparisonCreationItemDto dto,
            IDictionary<Guid, IUpdatableResource> resourcesById)
        {
            var itemId = comparisonItemsByScheduleItemId.TryGetValue(dto.CostScheduleItemId, out var existingComparisonItem) ? existingComparisonItem.Id : Guid.NewGuid();

            var resourceId = GetOrCreateResourceIdForScheduleItem(projectId, existingComparisonItem, dto, resourcesById);

            var newItem = new SubcontractorComparisonItem(
                itemId,
                comparison.Id,
                dto.CostScheduleItemId,
                resourceId,
                dto.Quantity.GetValueOrDefault(1),
                dto.EstimatedQuantity);

            // Prorata runs only when an existing item is replaced, the dto gives an explicit
            // quantity and asks for prorata.
            if (existingComparisonItem is null || !dto.Quantity.HasValue) return newItem;

            if (!dto.ApplyProrata) return newItem;

            // For example an existing quantity of 10 and a new one of 20 rescale each
            // subcontractor item estimate from 10 to 20, except items with an override quantity.
            ApplyProrata(comparison, existingComparisonItem.Id, existingComparisonItem.Quantity, newItem.Quantity);

            return newItem;
        }

        /// <summary>
        /// Overload that takes the resource name from the dto.
        /// </summary>
        private Guid GetOrCreateResourceIdForScheduleItem(Guid projectId, ISubcontractorComparisonItem existingComparisonItem, SubcontractorComparisonCreationItemDto dto, IDictionary<Guid, IUpdatableResource> baseResourcesById)
        {
            return GetOrCreateResourceIdForScheduleItem(projectId, existingComparisonItem, dto.ComparisonItemResourceName, baseResourcesById);
        }

        /// <summary>
        /// Reuses, and if needed renames, the resource of an existing item; otherwise creates a new
        /// Subcontract resource with the given name.
        /// </summary>
        private Guid GetOrCreateResourceIdForScheduleItem(
            Guid projectId,
            ISubcontractorComparisonItem existingComparisonItem,
            string comparisonItemResourceName,
            IDictionary<Guid, IUpdatableResource> resourcesById)
        {
            // An existing item with an empty resource id falls through to the create path.
            if (existingComparisonItem is not null && !existingComparisonItem.ResourceId.IsEmpty())
            {
                // The indexer throws if the item's resource is not in the snapshot.
                var existingResource = resourcesById[existingComparisonItem.ResourceId];

                // Is there a rename required?
                if (existingResource.Name == comparisonItemResourceName) return existingComparisonItem.ResourceId;

                var resourceScheduleAggregate = _resourceScheduleRepository.GetForWrite(projectId, UnitOfWork);
                resourceScheduleAggregate.RenameResource(projectId, existingResource, comparisonItemResourceName);

                return existingComparisonItem.ResourceId;
            }

            // Only new resources need a name; a blank name on the reuse path is handled above.
            if (comparisonItemResourceName.IsNullOrWhiteSpace())
                throw new ExpertEstimationException("A Resource Name must be provided when creating a new subcontract item.");

            // Exact, case-sensitive comparison against every resource name in the project.
            if (resourcesById.Values.Any(r => r.Name == comparisonItemResourceName))
                throw new ExpertEstimationException(
                    "An existing Resource Name cannot be used as a new comparison item Resource. Ensure the name is unique.");

            // The new resource goes into the base folder for Subcontract resources, in the
            // project's base currency and source, in the Plugged state.
            var baseResourcesParentFolderId = _resourceScheduleRepository.GetForRead(projectId).GetBaseFolderId(ResourceType.Subcontract);
            var projectSource = _projectSourceQueryDomainService.GetProjectSource(projectId);
            var baseCurrency = _projectPropertiesDomainService.GetCurrencyProperties(projectId).ProjectBaseCurrency;

            var resourceDto = new ResourceDto
            {
                Name = comparisonItemResourceName,
                ResourceType = ResourceType.Subcontract,
                ResourceFolderId = baseResourcesParentFolderId,
                CurrencyCode = baseCurrency,
                ProjectSource = projectSource,
                State = ResourceState.Plugged
            };

            // The creation service is called with no lock scope, and the returned resource's id
            // becomes the comparison item's resource id.
            var creationResult = _baseResourceCreationDomainService.AddResource(projectId, resourceDto, lockScope: null);

            return creationResult.NewResource.Id;
        }

        /// <summary>
        /// Brings every subcontractor's items in line with the comparison's current items; it must
        /// run after the comparison's SetItems.
        /// </summary>
        private void UpdateSubcontractorItems(Guid projectId, ISubcontractorComparison subcontractorComparison, bool copySelfPerformedCostEstimates = false)
        {
            // Update the items on each subcontractor
            var costScheduleItemsById = _directCostScheduleRepository.GetForRead(projectId).ItemsById;
            var comparisonItemsById = subcontractorComparison.Items.ToDictionaryWithCapacity(i => i.Id);

            // Estimates are loaded for all schedule items, not just those in the comparison, so
            // any item's estimate can be copied into new subcontractor items.
            var costEstimateIdsUsedForApportionment = costScheduleItemsById.Values.Select(i => i.CostEstimateId).ToHashSet();

            var scheduleItemCostEstimatesById = _directCostEstimatesQueryDomainService.GetCostEstimatesById(projectId, costEstimateIdsUsedForApportionment, false);

            foreach (var subcontractor in subcontractorComparison.Subcontractors)
            {
                var subcontractorItems = UpdateItemsOnSubcontractor(
                    projectId,
                    subcontractorComparison,
                    copySelfPerformedCostEstimates,
                    subcontractor,
                    comparisonItemsById,
                    costScheduleItemsById,
                    scheduleItemCostEstimatesById);

                // The third argument passed to SetItems is always true here.
                subcontractor.SetItems(projectId, subcontractorItems, true);
            }
        }

        /// <summary>
        /// Keeps subcontractor items whose comparison item still exists, drops the rest, and
        /// appends a new item for each comparison item the subcontractor lacks.
        /// </summary>
        private static List<ISubcontractorItem> UpdateItemsOnSubcontractor(
            Guid projectId,
            ISubcontractorComparison subcontractorComparison,
            bool copySelfPerformedCostEstimates,
            ISubcontractor subcontractor,
            IDictionary<Guid, ISubcontractorComparisonItem> comparisonItemsById,
            IDictionary<Guid, IDirectCostScheduleItem> costScheduleItemsById,
            IDictionary<Guid, IUpdatableCostEstimate> scheduleItemCostEstimatesById)
        {
            var isSelfPerformingSubcontractor = subcontractor.IsSelfPerformingSubcontractor;

            // Subcontractor items link to comparison items through SubcontractorComparisonItemId.
            var subcontractorComparisonItemIds = subcontractor.Items.Select(i => i.SubcontractorComparisonItemId).ToHashSet();
            // With comparison items {1, 2, 3} and subcontractor items for {2, 4}, this yields 1
            // and 3 to create, and the filter below keeps 2 and drops 4.
            var subcontractorItems = subcontractorComparison.Items
                .Where(i => !subcontractorComparisonItemIds.Contains(i.Id)).ToArray();

            // Kept items come first in the result, followed by the new ones in comparison item
            // order.
            var updatedSubcontractorItems = subcontractor.Items.Where(i => comparisonItemsById
                .ContainsKey(i.SubcontractorComparisonItemId)).ToList();

            foreach (var item in subcontractorItems)
            {
                var newItem = CreateNewSubcontractorItem(
                    projectId,
                    subcontractorComparison,
                    copySelfPerformedCostEstimates,
                    subcontractor,
                    costScheduleItemsById,
                    scheduleItemCostEstimatesById,
                    item,
                    isSelfPerformingSubcontractor);

                updatedSubcontractorItems.Add(newItem);
            }

            return updatedSubcontractorItems;
        }

        /// <summary>
        /// Creates a default subcontractor item and, for self-performing subcontractors or when
        /// copying is requested, seeds it with the schedule item's cost estimate lines.
        /// </summary>
        private static SubcontractorItem CreateNewSubcontractorItem(
            Guid projectId,
            ISubcontractorComparison subcontractorComparison,
            bool copySelfPerformedCostEstimates,
            ISubcontractor subcontractor,
            IDictionary<Guid, IDirectCostScheduleItem> costScheduleItemsById,
            IDictionary<Guid, IUpdatableCostEstimate> scheduleItemCostEstimatesById,
            ISubcontractorComparisonItem item,
            bool isSelfPerformingSubcontractor)
        {
            // The new subcontractor item refers to the comparison item's id. It starts with an
            // empty comment, a factor of 1, the Plugged state and no override quantities.
            var newItem = new SubcontractorItem(
                item.Id,
                subcontractorComparison.Id,
                item.CostScheduleItemId,
                subcontractor.Id,
                string.Empty,
                1,
                BaseResourceState.Plugged,
                null,
                null,
                false);

            // A regular subcontractor without the copy flag gets no estimate lines.
            if (!isSelfPerformingSubcontractor && !copySelfPerformedCostEstimates) return newItem;

            // The schedule item must exist when copying, since the indexer throws otherwise; a
            // missing cost estimate only skips the copy.
            var costScheduleItem = costScheduleItemsById[item.CostScheduleItemId];
            var costEstimate = scheduleItemCostEstimatesById.GetValueOrDefault(costScheduleItem.CostEstimateId);

            if (costEstimate is null) return newItem;

            // The lines are taken as dtos, so marking them excluded below does not touch the
            // schedule item's own estimate objects.
            CostEstimateLineDto[] costEstimateLines = costEstimate.Lines.Select(CostEstimateLineTranslation.ToDto).ToArray();

            // When the subcontractor isn't self-performing, we need to reset
            // any copied lines so that they're "excluded" and cost's can be overridden
            if (!isSelfPerformingSubcontractor)
            {
                costEstimateLines.ForEach(i => { i.IsExcluded = true; });
            }

            // Uses the schedule estimate's mode along with its lines.
            newItem.ResetCostEstimateLines(projectId, costEstimate.Mode, costEstimateLines);

            return newItem;
        }

        /// <summary>
        /// Rescales, for every subcontractor, the cost estimate of the item tied to the given
        /// comparison item from the old quantity to the new one.
        /// </summary>
        private void ApplyProrata(
            ISubcontractorComparison comparison,
            Guid subcontractorComparisonItemId,
            decimal existingQuantity,
            decimal newQuantity)
        {
            foreach (var subcontractor in comparison.Subcontractors)
            {
                // Find the subcontractor item of the new subcontractor comparison item
                var subcontractorItem = subcontractor.Items.FirstOrDefault(item =>
                    item.SubcontractorComparisonItemId == subcontractorComparisonItemId);

                // Subcontractors without an item for this comparison item are skipped.
                if (subcontractorItem is null) continue;

                // Items with their own override quantity keep their estimate, since the comparison
                // quantity does not drive them.
                if (subcontractorItem.OverrideQuantity.HasValue) continue;

                // Equal quantities need no rescaling; the test does not depend on the
                // subcontractor but sits inside the loop.
                if (existingQuantity == newQuantity) continue;

                _prorataApplier.Apply(existingQuantity, newQuantity, subcontractorItem.CostEstimate);
            }
        }

        /// <summary>
        /// Writes the subcontractor-driven quantity and estimated quantity onto a schedule item;
        /// the cast throws if the item is not a DirectCostScheduleItem.
        /// </summary>
        private static void SetScheduleItemQuantityAndEstimatedQuantity(Guid projectId, decimal quantity, decimal? estimatedQuantity, IDirectCostScheduleItem directCostScheduleItem)
        {
            var item = (DirectCostScheduleItem) directCostScheduleItem;
            item.SetQuantityForSubcontractor(projectId, quantity);
            item.SetEstimatedQuantityForSubcontractor(projectId, estimatedQuantity);
        }

        /// <summary>
        /// Applies a batch of item edits to one subcontractor, checks rate source references for
        /// cycles, applies prorata when asked, and raises SubcontractorItemsUpdated.
        /// </summary>
        public UpdateSubcontractorItemResponse UpdateSubcontractorItems(Guid projectId, UpdateSubcontractorItemsRequest request)
        {
            ISubcontractorComparison subcontractorComparison = GetSubcontractorComparison(projectId, request.SubcontractorComparisonId);
            Dictionary<Guid, ISubcontractor> contractorsById = subcontractorComparison.Subcontractors.ToDictionaryWithCapacity(k => k.Id);
            var sub = contractorsById.GetValueOrDefault(request.SubcontractorId);
            if (sub is null)
            {
                throw new ExpertEstimationException(
                    $"Subcontractor could not be found based on Id [{request.SubcontractorId}]");
            }
            // Automatic proportioning is set whether or not any items are edited.
            sub.SetAutomaticProportioning(projectId, request.IsAutomaticProportioning);
            foreach (var item in sub.Items)
            {
                // First throws if a subcontractor item points to a comparison item that no longer
                // exists.
                var comparisonItem = subcontractorComparison.Items.First(comparisonItem => comparisonItem.Id == item.SubcontractorComparisonItemId);
                // Request entries whose id matches none of this subcontractor's items are ignored.
                var updatedSubcontractorItem = request.SubcontractorItems.FirstOrDefault(i => i.SubcontractorItemId == item.Id);
                if (updatedSubcontractorItem is not null)
                {
                    // The effective quantity is read before UpdateItem so prorata can scale from
                    // the old value; with no override it is the comparison item's quantity.
                    var oldQuantity = item.OverrideQuantity ?? comparisonItem.Quantity;
                    item.UpdateItem(projectId,
                        updatedSubcontractorItem.RateSourceSubcontractorId,
                        updatedSubcontractorItem.IndependentCostEstimatePercent,
                        updatedSubcontractorItem.Comments,
                        updatedSubcontractorItem.Factor,
                        updatedSubcontractorItem.ResourceState,
                        updatedSubcontractorItem.OverrideQuantity,
                        updatedSubcontractorItem.OverrideEstimatedQuantity,
                        updatedSubcontractorItem.UseQuantityOnly);
                    item.SetQuotedRate(updatedSubcontractorItem.QuotedRate);
                    // An item taking its rate from its own subcontractor cannot form a cycle, so
                    // only other rate sources are checked.
                    if (updatedSubcontractorItem.RateSourceSubcontractorId != sub.Id)
                    {
                        // The check runs after the item has been updated with the new rate source.
                        if (WillUpdateCauseRecursiveReferences(
                                contractorsById,
                                updatedSubcontractorItem.RateSourceSubcontractorId,
                                item.CostScheduleItemId,
                                sub.Id))
                        {
                            throw new ExpertEstimationException(
                                $"Unable to assign the Item Rate from Subcontractor [{updatedSubcontractorItem.RateSourceSubcontractorId}] as it would cause a recursive reference.");
                        }
                    }
                    // For example, comparison quantity 10 and a new override of 15 rescale the
                    // item's estimate from 10 to 15; clearing an override falls back to the
                    // comparison quantity.
                    if (updatedSubcontractorItem.ApplyProrata)
                    {
                        var newQuantity = item.OverrideQuantity ?? comparisonItem.Quantity;
                        _prorataApplier.Apply(oldQuantity, newQuantity, item.CostEstimate);
                    }
                }
            }
            // The fact says whether the edited subcontractor is the selected one.
            bool isSelectedSubcontractor = subcontractorComparison.SelectedSubcontractorId == sub.Id;
            DomainFacts.Raise(
                new SubcontractorItemsUpdated(projectId, subcontractorComparison.Id, subcontractorComparison.Name, sub, isSelectedSubcontractor));
            return new UpdateSubcontractorItemResponse();
        }

        /// <summary>
        /// Follows the chain of rate sources for one schedule item, starting at the proposed
        /// source, and reports whether it leads back to the subcontractor being edited.
        /// </summary>
        private static bool WillUpdateCauseRecursiveReferences(
            IReadOnlyDictionary<Guid, ISubcontractor> contractorsById, 
            Guid targetRateSourceSubcontractorId, 
            Guid costScheduleItemId, 
            Guid updatingSubcontractorId)
        {
            // Calculated rate source ids are not subcontractors in the map, so they end the chain
            // without a cycle.
            if (RateSourceCalculator.IsCalculatedRateSourceId(targetRateSourceSubcontractorId))
                return false;

            // An unknown rate source id throws instead of being treated as safe.
            if (!contractorsById.TryGetValue(targetRateSourceSubcontractorId, out var targetRateSourceSubcontractor))
            {
                throw new ExpertEstimationException(
                    $"Subcontractor could not be found based on Id [{targetRateSourceSubcontractorId}]");
            }

            // The chain is followed per schedule item: each step looks at the same schedule item
            // on the next subcontractor.
            var subcontractorItem = targetRateSourceSubcontractor.Items?.FirstOrDefault(i => i.CostScheduleItemId == costScheduleItemId);
            if (subcontractorItem is null)
            {
                throw new ExpertEstimationException(
                    $"The Dependent Rate for Cost Schedule Item [{costScheduleItemId}] could not be found on Subcontractor with Id [{targetRateSourceSubcontractorId}]");
            }

            // returns false if we've got self-reference
            if (subcontractorItem.RateSourceSubcontractorId == targetRateSourceSubcontractor.Id) return false;

            // returns true if we found a recursive reference
            if (subcontractorItem.RateSourceSubcontractorId == updatingSubcontractorId)
                return true;

            // go down the rabbit hole
            return WillUpdateCauseRecursiveReferences(
                contractorsById, subcontractorItem.RateSourceSubcontractorId, costScheduleItemId, updatingSubcontractorId);
        }

        /// <summary>
        /// Replaces the subcontractor item's estimate mode and lines with those in the dto.
        /// </summary>
        public UpdateSubcontractorItemCostEstimateResponse UpdateSubcontractorItemCostEstimate(Guid projectId,
            Guid subcontractorComparisonId,
            Guid subcontractorId,
            Guid subcontractorItemId,
            UpdateCostEstimateDto costEstimate)

        {
            var subcontractorItem = GetSubcontractorItem(projectId, subcontractorComparisonId, subcontractorId, subcontractorItemId);

            subcontractorItem.ResetCostEstimateLines(projectId, costEstimate.Mode, costEstimate.Lines);

            return new UpdateSubcontractorItemCostEstimateResponse();
        }

        /// <summary>
        /// Same as the item version, but for the subcontractor's own cost estimate.
        /// </summary>
        public UpdateSubcontractorCostEstimateResponse UpdateSubcontractorCostEstimate(Guid projectId, Guid subcontractorComparisonId, Guid subcontractorId, UpdateCostEstimateDto costEstimate)
        {
            var subcontractor = GetSubcontractor(projectId, subcontractorComparisonId, subcontractorId);

            subcontractor.ResetCostEstimateLines(projectId, costEstimate.Mode, costEstimate.Lines);

            return new UpdateSubcontractorCostEstimateResponse();
        }

        /// <summary>
        /// Updates the managed defines on a subcontractor item's cost estimate and raises facts for
        /// both the direct cost schedule and the item.
        /// </summary>
        public UpdateSubcontractorItemCostEstimateManagedDefinesResponse UpdateSubcontractorItemCostEstimateManagedDefines(
            Guid projectId,
            Guid subcontractorComparisonId,
            Guid subcontractorId,
            Guid subcontractorItemId,
            ManagedDefineListDto data)
        {
            var response = new UpdateSubcontractorItemCostEstimateManagedDefinesResponse();

            // The variable holds the subcontractor item; a null result is returned as a rejection
            // reason rather than an exception.
            var subcontractorComparison = GetSubcontractorItem(projectId, subcontractorComparisonId, subcontractorId, subcontractorItemId);

            if (subcontractorComparison is null)
            {
                response.ReasonsWhySaveWasRejected = new List<string> { $"Subcontractor Item with ID of {subcontractorItemId} could not be found" };
                return response;
            }

            subcontractorComparison.CostEstimate.ManagedDefines.UpdateManagedDefines(data.ManagedDefines);

            // Raised with the DirectCostSchedule calculation type and true before the
            // item-specific fact.
            DomainFacts.Raise(new ManagedDefinesUpdated(projectId, true, ScheduledCalculationType.DirectCostSchedule));

            DomainFacts.Raise(
                new SubcontractorItemCostEstimateManagedDefinesChanged(
                    projectId,
                    subcontractorComparisonId,
                    subcontractorId,
                    subcontractorItemId,
                    subcontractorComparison.CostEstimate.ManagedDefines));

            return response;
        }

        /// <summary>
        /// Same flow for a subcontractor's own estimate, returning a rejection reason for each
        /// lookup that gives null.
        /// </summary>
        public UpdateSubcontractorCostEstimateManagedDefinesResponse UpdateSubcontractorCostEstimateManagedDefines(Guid projectId, Guid subcontractorComparisonId,
            Guid subcontractorId, ManagedDefineListDto data)
        {
            var response = new UpdateSubcontractorCostEstimateManagedDefinesResponse();

            var subcontractorComparison = GetSubcontractorComparison(projectId, subcontractorComparisonId);

            if (subcontractorComparison is null)
            {
                response.ReasonsWhySaveWasRejected = new List<string> { $"Subcontractor Comparison with Id of {subcontractorComparisonId} was not found" };
                return response;
            }

            var subcontractor = GetSubcontractor(subcontractorComparison, subcontractorId);

            if (subcontractor is null)
            {
                response.ReasonsWhySaveWasRejected = new List<string> { $"Subcontractor with Id of {subcontractorId} was not found" };
                return response;
            }

            subcontractor.CostEstimate.ManagedDefines.UpdateManagedDefines(data.ManagedDefines);

            DomainFacts.Raise(new ManagedDefinesUpdated(projectId, true, ScheduledCalculationType.DirectCostSchedule));

            DomainFacts.Raise(new SubcontractorIndependentCostEstimateManagedDefinesChanged(projectId, subcontractorComparisonId, subcontractorId, subcontractor.CostEstimate.ManagedDefines));

            return response;
        }
        /// <summary>
        /// Writes the selected subcontractor's results to the schedule items and resources, then
        /// unquotes any previously quoted resource that is not quoted again.
        /// </summary>
        public void ApplySelectedSubcontractor(Guid projectId, Guid subcontractorComparisonId)
        {
            var comparison = GetSubcontractorComparison(projectId, subcontractorComparisonId);

            // Uses whatever subcontractor is currently selected; the comparison's stored selection
            // drives everything below.
            var selectedSubcontractor = GetSubcontractor(comparison, comparison.SelectedSubcontractorId);

            // Only resources of the comparison's current items can be quoted in this pass.
            var comparisonResourceIds = comparison.Items.Select(ci => ci.ResourceId).ToHashSet();

            var resourcesById = _resourceScheduleRepository.GetForWrite(projectId, UnitOfWork);

            var comparisonResourcesById = resourcesById.TryGetManyResourcesOfTypeById<BaseResource>(comparisonResourceIds);

            // Starts from every resource quoted last time; the private overload removes each one
            // it quotes again, leaving those to unquote.
            var unquotedResources = comparison.QuotedResourceIds.ToList();

            // Clear out the QuotedResourceIds because we will be redetermining the quoted resources below
            comparison.QuotedResourceIds.Clear();

            var updatedResources = new List<IResource>();

            // With no items on the selected subcontractor, every previously quoted resource is
            // unquoted.
            if (selectedSubcontractor.Items.Any())
                ApplySelectedSubcontractor(projectId, subcontractorComparisonId, comparison, selectedSubcontractor,
                    comparisonResourcesById, unquotedResources, updatedResources);

            // Unquote the unquoted resources
            foreach (var resource in unquotedResources)
            {
                // Ids of resources that no longer exist are skipped.
                if (!resourcesById.ItemsById.TryGetValue(resource, out var unquotedResource)) continue;

                var resourceUpdatable = (BaseResource)unquotedResource;

                // Unquoting keeps base rate, currency and tax impost, but sets factor 1, the quote
                // flag false, 0 for the next value, and the Plugged state, with the selected
                // subcontractor's name.
                resourceUpdatable.UpdateCostFieldsFromQuote(
                    projectId,
                    resourceUpdatable.BaseRate,
                    resourceUpdatable.CurrencyCode,
                    1,
                    resourceUpdatable.TaxImpost,
                    false,
                    0,
                    selectedSubcontractor.Name,
                    ResourceState.Plugged);
            }

            // Only resources handled by the private overload are listed; resources unquoted above
            // are not part of this fact.
            DomainFacts.Raise(new ResourcesUpdated(projectId, null, updatedResources.Select(ur=>new UpdateResourceMetadata(ur, true)).ToArray()));
        }

        /// <summary>
        /// For each item of the selected subcontractor, sets the schedule item's quantities,
        /// rebuilds its cost estimate and updates the comparison item's resource from the quote.
        /// </summary>
        private void ApplySelectedSubcontractor(
            Guid projectId,
            Guid subcontractorComparisonId,
            ISubcontractorComparison comparison,
            ISubcontractor selectedSubcontractor,
            IDictionary<Guid, BaseResource> comparisonResourcesById,
            ICollection<Guid> unquotedResources,
            ICollection<IResource> updatedResources)
        {
            // Single throws unless stored results hold exactly one entry for this comparison and
            // one for the selected subcontractor.
            var calculationResult = _subcontractorComparisonCalculationResultsRepository.GetForRead(projectId, false).Results.Single(r => r.Id == subcontractorComparisonId);
            var selectedSubcontractorResult = calculationResult.Results.Single(r => r.Id == selectedSubcontractor.Id);

            var costScheduleAggregate = _directCostScheduleRepository.GetForWrite(projectId, UnitOfWork);

            // Estimates for every schedule item are loaded for updating, then looked up per item
            // below.
            var costEstimateIdsUsedForApportionment = costScheduleAggregate.ItemsById.Values.Select(i => i.CostEstimateId).ToHashSet();

            var costEstimatesById = _directCostEstimatesUpdateDomainService.GetCostEstimatesByIdForUpdating(projectId, costEstimateIdsUsedForApportionment);

            var itemsById = comparison.Items.ToDictionaryWithCapacity(i => i.Id);

            // Resolves which subcontractor each dependent rate comes from, computed with the
            // selected subcontractor's id.
            var modelCollection = _rateSourceCalculator.GetCalculatedRateSources(comparison.Subcontractors, selectedSubcontractor.Id);

            foreach (var subcontractorItem in selectedSubcontractor.Items)
            {
                // Get the Subcontractor Item Result
                var subcontractorItemResult = selectedSubcontractorResult.Results.Single(r => r.Id == subcontractorItem.Id);
                var comparisonItem = itemsById[subcontractorItem.SubcontractorComparisonItemId];
                // An item whose rate source is another subcontractor takes its quoted rate from
                // that subcontractor's matching item.
                var isDependentRate = subcontractorItem.RateSourceSubcontractorId != selectedSubcontractor.Id;
                var rateSourceSubcontractor = isDependentRate ? GetSubcontractor(comparison, subcontractorItem, modelCollection) : selectedSubcontractor;
                var rateSourceSubcontractorItem = isDependentRate ? GetSubcontractorItemByComparisonItemId(rateSourceSubcontractor, subcontractorItem.SubcontractorComparisonItemId) : subcontractorItem;
                var CostScheduleItem = costScheduleAggregate.ItemsById[comparisonItem.CostScheduleItemId];
                // Override quantities win over the comparison item's quantities for both values.
                var quantity = subcontractorItem.OverrideQuantity ?? comparisonItem.Quantity;
                var estimatedQuantity = subcontractorItem.OverrideEstimatedQuantity ?? comparisonItem.EstimatedQuantity;
                SetScheduleItemQuantityAndEstimatedQuantity(projectId, quantity, estimatedQuantity, CostScheduleItem);

                // Each line of the item's estimate is wrapped in a new CostEstimateLine and
                // becomes a replacement line for the schedule item's estimate.
                var replacementSlaveLines = subcontractorItem.CostEstimate.Lines.Select(l => new CostEstimateLine(l)).ToList();

                // The comparison item's resource must be in the write-loaded map, or the indexer
                // throws.
                var resource = comparisonResourcesById[comparisonItem.ResourceId];

                // Given this has become a independent cost estimate, we need to recalculate the costs etc. Ideally this is done in the UI if a user changes them.
                if (!selectedSubcontractor.IsSelfPerformingSubcontractor)
                {
                    var nextLineNumber = replacementSlaveLines.MaxOrDefault(l => l.LineNumber, 0) + 1;

                    if (replacementSlaveLines.Any())
                        replacementSlaveLines.Add(new CostEstimateLine(nextLineNumber++));

                    // The resource line points at the item's resource with quantity 1 and factor
                    // 1; its reference is the estimated-quantity one only when an estimated
                    // quantity exists and UseQuantityOnly is off.
                    var reference = "#QTY";
                    if (!subcontractorItem.UseQuantityOnly && estimatedQuantity.HasValue)
                        reference = "#ESTQTY";

                    replacementSlaveLines.Add(new CostEstimateLine(nextLineNumber, string.Empty, null, 1, 1,
                        resource.Id, null, reference, false, null, false, false, false, null));
                }

                // Schedule items without a loaded estimate keep their estimate but still get
                // quantities and resource updates.
                var costEstimate = costEstimatesById.GetValueOrDefault(CostScheduleItem.CostEstimateId);
                if (costEstimate is not null)
                {
                    // The schedule estimate is cleared and refilled, taking the subcontractor
                    // item's mode and EstimateRepresents.
                    costEstimate.RemoveAllLines(projectId);
                    costEstimate.Mode = subcontractorItem.CostEstimate.Mode;
                    costEstimate.EstimateRepresents = subcontractorItem.CostEstimate.EstimateRepresents;
                    foreach (var line in replacementSlaveLines)
                    {
                        costEstimate.InsertLine(projectId, line);
                    }

                    DomainFacts.Raise(new DirectCostScheduleItemCostEstimateUpdated(projectId, CostScheduleItem));
                }

                decimal? quotedRate = rateSourceSubcontractorItem.QuotedRate;
                // For a self-performing rate source the stored quoted rate is replaced by the
                // factored rate from that subcontractor's calculation result.
                if (rateSourceSubcontractor.IsSelfPerformingSubcontractor)
                {
                    quotedRate = calculationResult.Results.Single(r => r.Id == rateSourceSubcontractor.Id).Results
                        .Single(item => item.Id == rateSourceSubcontractorItem.Id).FactoredRate;
                }

                // With neither a quoted rate nor an allocated total, the resource is left as is
                // and stays in the unquote list, though it is still reported as updated.
                if (quotedRate is not null || subcontractorItemResult.IndependentCostEstimateAllocatedTotal is not null)
                {
                    // now tidy up the final resource so we can reset it after the calcs are done. Particularly the base rate, base currency code and the supplier price
                    var newQty = estimatedQuantity.HasValue && !subcontractorItem.UseQuantityOnly ? estimatedQuantity.Value : quantity;
                    var effectiveFactor = subcontractorItemResult.EffectiveFactor;
                    // For example an allocated total of 500 over a quantity of 20 gives 25; a zero
                    // quantity gives 0 rather than dividing, and a missing total counts as 0.
                    var newBaseRate = newQty == 0m ? 0m : (subcontractorItemResult.IndependentCostEstimateAllocatedTotal ?? 0m) / newQty;

                    // The item's state and the resource state share the names Plugged, Unplugged and Confirmed.
                    var resourceState = (ResourceState)Enum.Parse(typeof(ResourceState), subcontractorItem.ResourceState.ToString());
                    // need to finally check the quoted rate of the self performing sub as the result doesn't take this into account.
                    resource.UpdateCostFieldsFromQuote(projectId, quotedRate ?? 0, resource.CurrencyCode, effectiveFactor, resource.TaxImpost, true, newBaseRate,
                        rateSourceSubcontractor.Name, resourceState);

                    // Record which resources comprise the comparison
                    comparison.QuotedResourceIds.Add(resource.Id);

                    // Remove the modified resource from the unquoted resources
                    unquotedResources.Remove(resource.Id);
                }

                // Update the updated resource collection.
                updatedResources.Add(resource);
            }
        }

        /// <summary>
        /// Builds a comparison item for one schedule item, creating a uniquely named resource for
        /// it and taking the schedule item's quantities.
        /// </summary>
        private SubcontractorComparisonItem CreateSubcontractorComparisonItem(
            Guid projectId,
            Guid comparisonId,
            Guid scheduleItemId,
            ISubcontractorComparison comparison,
            IDictionary<Guid, IDirectCostScheduleItem> scheduleItemsById,
            IDictionary<Guid, IUpdatableResource> resourcesById,
            List<string> resourceNames)
        {
            // The indexer throws if the schedule item id is not in the project's direct cost
            // schedule.
            var item = scheduleItemsById[scheduleItemId];

            var newResource = CreateResourceForComparisonItem(projectId, comparison, item, resourcesById, resourceNames);

            return new SubcontractorComparisonItem(
                comparisonId,
                scheduleItemId,
                newResource,
                item.Quantity.GetValueOrDefault(1),
                item.EstimatedQuantity);
        }
    }
}
