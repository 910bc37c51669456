/*
 * Applies edits to a project's resource schedule. Each operation that changes data loads the
 * schedule aggregate for writing through the repository, under the shared unit of work. It then
 * changes resources through the aggregate's own setters and reports the changes by raising domain
 * facts such as ResourcesUpdated, ShardChanged or GroupResourceCostEstimateUpdated. The operations
 * cover field edits, base and sell rates linked to named spreadsheet cells, group resource cost
 * estimates (replace, paste, clear and their reverts), quantity changes with prorata, category
 * folders, units per unit, question and managed defines, durations and bulk renames. Several
 * operations return the data needed for their own inverse, such as the pre-change estimate or the
 * removed unit per unit, so a caller can undo them by passing it to the matching revert, remove or
 * insert method. Validation failures are either thrown as exceptions or returned as messages on
 * the response, depending on the method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAttachmentsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Facts.CostEstimate;
using Calretec.ExpertEstimation.Domain.Facts.ManagedDefines;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Helpers.CostEstimate;
using Calretec.ExpertEstimation.Domain.Helpers.Resource;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Metadata;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Clipboard;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Domain.Translation.CostEstimates;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Dtos.CodeSets.Command;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.ProjectAttachments;
using Calretec.ExpertEstimation.Dtos.Projects.Query;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Exceptions.Resources;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Helpers.Resource;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.WebServices.Shared;
using Calretec.ExpertEstimation.WebServices.CostEstimate;
using Calretec.ExpertEstimation.WebServices.Resource;
using ResourceFolderHelper = Calretec.ExpertEstimation.Domain.Helpers.Resource.ResourceFolderHelper;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    /// <summary>
    /// Groups the resource schedule write operations. The UnitOfWork inherited from
    /// DomainServiceThatWritesAggregates is passed to every GetForWrite call and receives the
    /// project message callback, so all changes made within one call are tracked by the same unit
    /// of work.
    /// </summary>
    public class ResourceUpdateDomainService : DomainServiceThatWritesAggregates, IResourceUpdateDomainService
    {
        /// <summary>
        /// Used only by UpdateGroupResourceCostEstimate, to find the group resources that depend on
        /// the target group for the circular reference check.
        /// </summary>
        private readonly IResourcesQueryDomainService _resourcesQueryDomainService;
        /// <summary>
        /// Source of the writable ResourceSchedule aggregate. Nearly every public method starts
        /// with GetForWrite(projectId, UnitOfWork) and works on that instance.
        /// </summary>
        private readonly IResourceScheduleRepository _resourceScheduleRepository;
        /// <summary>
        /// Read only here. Attachments are loaded with GetForRead(projectId, false) and turned into
        /// a lookup by attachment id, so rate links can be checked against each spreadsheet's named
        /// cell defines.
        /// </summary>
        private readonly IProjectAttachmentRepository _projectAttachmentRepository;
        /// <summary>
        /// Read only here. It supplies the last calculated line results that a paste uses when it
        /// converts a target estimate's mode.
        /// </summary>
        private readonly IResourceScheduleCalculationResultsRepository _resourceScheduleCalculationResultsRepository;
        /// <summary>
        /// Produces the clipboard snapshots that UpdateQuantity returns.
        /// </summary>
        private readonly IResourceClipboardDomainService _resourceClipboardDomainService;
        /// <summary>
        /// Supplies the workflow read-only flags per resource state, and updates project currencies
        /// during a paste.
        /// </summary>
        private readonly IProjectPropertiesDomainService _projectPropertiesDomainService;
        /// <summary>
        /// Rescales a cost estimate when UpdateQuantity is asked to apply prorata.
        /// </summary>
        private readonly IProrataDomainService _prorataDomainService;
        private readonly IResourceCreationDomainService _resourceCreationDomainService;
        /// <summary>
        /// Used only in RemoveSpreadsheetLink's deferred callback, to drop spreadsheet messages for
        /// resources that were just unlinked.
        /// </summary>
        private readonly IProjectMessageManagementDomainService _projectMessageManagementDomainService;
        /// <summary>
        /// Performs the line-level paste into each target estimate in PasteCostEstimateLines.
        /// </summary>
        private readonly ICostEstimatesUpdateDomainService _costEstimatesUpdateDomainService;
        /// <summary>
        /// Builds the managed defines DTO that is attached to every estimate snapshot, because
        /// ToDto is called without one.
        /// </summary>
        private readonly IManagedDefinesDtoDomainService _managedDefinesDtoDomainService;

        /// <summary>
        /// Stores the collaborators. The unit of work goes to the base class, which exposes it as
        /// UnitOfWork.
        /// </summary>
        public ResourceUpdateDomainService(IUnitOfWork unitOfWork,
                                           IResourcesQueryDomainService resourcesQueryDomainService,
                                           IResourceScheduleRepository resourceScheduleRepository,
                                           IProjectAttachmentRepository projectAttachmentRepository,
                                           IResourceScheduleCalculationResultsRepository resourceScheduleCalculationResultsRepository,
                                           IResourceClipboardDomainService resourceClipboardDomainService,
                                           IProjectPropertiesDomainService projectPropertiesDomainService,
                                           IProrataDomainService prorataDomainService,
                                           IResourceCreationDomainService resourceCreationDomainService,
                                           IProjectMessageManagementDomainService projectMessageManagementDomainService,
                                           ICostEstimatesUpdateDomainService costEstimatesUpdateDomainService,
                                           IManagedDefinesDtoDomainService managedDefinesDtoDomainService)
            : base(unitOfWork)
        {
            _resourcesQueryDomainService = resourcesQueryDomainService;
            _resourceScheduleRepository = resourceScheduleRepository;
            _projectAttachmentRepository = projectAttachmentRepository;
            _resourceScheduleCalculationResultsRepository = resourceScheduleCalculationResultsRepository;
            _resourceClipboardDomainService = resourceClipboardDomainService;
            _projectPropertiesDomainService = projectPropertiesDomainService;
            _prorataDomainService = prorataDomainService;
            _resourceCreationDomainService = resourceCreationDomainService;
            _projectMessageManagementDomainService = projectMessageManagementDomainService;
            _costEstimatesUpdateDomainService = costEstimatesUpdateDomainService;
            _managedDefinesDtoDomainService = managedDefinesDtoDomainService;
        }

        /// <summary>
        /// Removes any Resource rates whose spreadsheet link is in the list of given spreadsheet ids.
        /// </summary>
        public SyncLinkedBaseResourceRatesResponse RemoveSpreadsheetLink(Guid projectId,
                                                                         Guid[] spreadsheetIds)
        {
            // Held as a hash set because the membership test runs up to four times per resource.
            // Duplicate ids collapse.
            var spreadSheetIdsToRemove = spreadsheetIds.ToHashSet();

            var resourceSchedule = _resourceScheduleRepository.GetForWrite(projectId, UnitOfWork);
            var updatedResourceIds = new HashSet<Guid>();

            // The filter picks resources whose base or sell link points at one of the given
            // attachments. The IsNotNull tests guard the AttachmentId reads.
            resourceSchedule.GetResourcesOfType<IUpdatableBaseResource>()
                .Where(i => (i.BaseRateExcelCellIdentifier.IsNotNull() && spreadSheetIdsToRemove.Contains(i.BaseRateExcelCellIdentifier.AttachmentId) || (i.SellRateExcelCellIdentifier.IsNotNull() && spreadSheetIdsToRemove.Contains(i.SellRateExcelCellIdentifier.AttachmentId))))
                .ForEach(resource =>
                {
                    // Each side is recomputed because a resource may match on one side only, and
                    // its other link must survive. For example, a base rate linked to removed
                    // sheet S and a sell rate linked to kept sheet T clears the base link only.
                    var hasBaseRateIdentifier = resource.BaseRateExcelCellIdentifier.IsNotNull() && spreadSheetIdsToRemove.Contains(resource.BaseRateExcelCellIdentifier.AttachmentId);
                    var hasSellRateIdentifier = resource.SellRateExcelCellIdentifier.IsNotNull() && spreadSheetIdsToRemove.Contains(resource.SellRateExcelCellIdentifier.AttachmentId);

                    if (hasBaseRateIdentifier)
                    {
                        // Passing null unlinks the base rate. This method calls no rate setter, so
                        // clearing the identifier is the only change made on this side.
                        resource.SetBaseRateExcelCellIdentifier(projectId, null);
                    }

                    if (hasSellRateIdentifier)
                    {
                        resource.SetSellRateExcelCellIdentifier(projectId, null);
                    }

                    if (hasSellRateIdentifier || hasBaseRateIdentifier)
                    {
                        // Added once per resource even when both links were cleared, since the set
                        // ignores duplicates. These ids scope the message clean-up below.
                        updatedResourceIds.Add(resource.Id);
                    }
                });

            // No callback is registered when nothing matched, so a list of unrelated spreadsheet
            // ids changes nothing beyond loading the schedule.
            if (updatedResourceIds.Any())
            {
                // Remove any 'Missing Link to Excel Cell' messages for those Resources we have just removed links to.
                UnitOfWork.AddProjectMessageUpdateCallback(() =>
                {
                    // Runs when the unit of work invokes its project message callbacks, not at
                    // this point. The closure reads updatedResourceIds at that time, and only
                    // messages from the SpreadsheetValuesTypes source are removed. Other message
                    // sources on the same resources are left in place.
                    this._projectMessageManagementDomainService.RemoveSimilarMessages(projectId, pm => updatedResourceIds.Contains(pm.EntityId) && pm.Source == ProjectMessageSource.SpreadsheetValuesTypes);
                });
            }

            // Returns an empty response. Unlike SyncLinkedBaseResourceRates, this method raises
            // neither ShardChanged nor ResourcesUpdated.
            return new SyncLinkedBaseResourceRatesResponse();
        }

        /// <summary>
        /// Updates the Base and Sell Rates on Resources that have their BaseRate or SellRate linked to an Excel Spreadsheet NamedCell.
        /// This will update all Resources (in this Project's schedule) that match a given Base/Sell Rate attachment link.
        /// </summary>
        public SyncLinkedBaseResourceRatesResponse SyncLinkedBaseResourceRates(Guid projectId,
                                                                               Guid lockScope,
                                                                               List<SyncLinkedBaseResourceBaseRateRequest> baseRateRequests,
                                                                               List<SyncLinkedBaseResourceSellRateRequest> sellRateRequests)
        {
            // Loaded once and shared by both passes, so a base update and a sell update on the
            // same resource act on the same instance.
            var resourceSchedule = _resourceScheduleRepository.GetForWrite(projectId, UnitOfWork);
            // Ids from both request lists are merged, then de-duplicated below, so a resource
            // named in both lists is fetched once.
            var resourceIds = baseRateRequests.Select(r => r.Id).ToList();
            resourceIds.AddRange(sellRateRequests.Select(r => r.Id).ToArray());

            var uniqueResourceIds = resourceIds.ToHashSet();
            // Every request is passed through ValidateResourceForSync before its id is used as an
            // indexer key. That method throws when the id is not a key here, so the indexers below
            // only run for present ids.
            var resourcesById = resourceSchedule.TryGetManyResourcesOfTypeById<IUpdatableResource>(uniqueResourceIds);

            // Name samples for referencing later while validating requests
            var projectAttachmentLookup = this._projectAttachmentRepository.GetForRead(projectId, false).Items.ToDictionaryWithCapacity(i => i.Id);

            // Can hold the same resource twice when it appears in both lists. It is de-duplicated
            // before facts are raised.
            var updatedResources = new List<IUpdatableBaseResource>();

            // === Base Rates ===
            foreach (SyncLinkedBaseResourceBaseRateRequest request in baseRateRequests)
            {
                // The first invalid request throws. By then, resources handled by earlier requests
                // in this loop have already been changed in the aggregate.
                this.ValidateResourceForSync(resourcesById, request.Id, true);

                // Validation has already cast this resource to IUpdatableBaseResource.
                var resource = resourcesById[request.Id] as IUpdatableBaseResource;

                if (resource == null)
                {
                    continue;
                }

                // The attachment is found through the resource's current base link, not through
                // anything in the request.
                var attachment = this.GetAttachment(projectAttachmentLookup, resource, true);
                // The attachment must still define a named cell whose name equals the link's
                // NameCell. Only the define's existence is checked; the value applied is the
                // request's BaseRate, not the define's stored Value.
                this.CheckNamedCellDefineExists(attachment, resource.BaseRateExcelCellIdentifier, resource.Name, true);

                // Sets the rate from the value the caller supplied. The existing link is kept.
                resource.SetBaseRateFromExcelValue(projectId, request.BaseRate);
                updatedResources.Add(resource);
            }

            // === Sell Rates ===
            foreach (SyncLinkedBaseResourceSellRateRequest sellRateRequest in sellRateRequests)
            {
                // Sell requests skip the quoted-rate rule, which ValidateResourceForSync applies
                // to base syncs only. The other rules still apply.
                this.ValidateResourceForSync(resourcesById, sellRateRequest.Id, false);

                var resource = resourcesById[sellRateRequest.Id] as IUpdatableBaseResource;

                if (resource == null)
                {
                    continue;
                }

                // Resolved through the sell link, which may point to a different attachment than
                // the base link.
                var attachment = this.GetAttachment(projectAttachmentLookup, resource, false);
                this.CheckNamedCellDefineExists(attachment, resource.SellRateExcelCellIdentifier, resource.Name, false);

                // Same pattern as the base pass: the request's SellRate is applied, and the link
                // stays as it is.
                resource.SetSellRateFromExcelValue(projectId, sellRateRequest.SellRate);
                updatedResources.Add(resource);
            }

            var resourcesToThrowUpdatedFactFor = new List<IResource>();

            // Distinct ids give one ShardChanged and one metadata entry per resource, even when
            // both rates changed. For example, base requests for {A, B} and a sell request for {A}
            // make updatedResources A, B, A and the unique ids A, B.
            var uniqueUpdatedResourceIds = updatedResources
                .Select(r => r.Id)
                .Distinct()
                .ToArray();

            foreach (var updatedResourceId in uniqueUpdatedResourceIds)
            {
                // Every id here came from a validated request, so the lookup and the cast succeed.
                var updatedResource = resourcesById[updatedResourceId] as IUpdatableBaseResource;

                resourcesToThrowUpdatedFactFor.Add(updatedResource);
                
                // One ShardChanged per changed resource, raised before the single ResourcesUpdated
                // below.
                DomainFacts.Raise(new ShardChanged(updatedResource));
            }

            // Every entry is flagged for recalculation, and the caller's lockScope is passed
            // through. With two empty request lists, the fact is still raised with an empty array.
            DomainFacts.Raise(new ResourcesUpdated(projectId, lockScope, resourcesToThrowUpdatedFactFor.Select(r => new UpdateResourceMetadata(r, true)).ToArray()));

            return new SyncLinkedBaseResourceRatesResponse();
        }

        /// <summary>
        /// Throws an ExpertEstimationException at the first failed rule, in this order: id missing,
        /// group resource, quoted rate (base sync only), and no link on the side being synced. Any
        /// resource that is not a group is cast to IUpdatableBaseResource, which throws
        /// InvalidCastException if it does not implement that interface.
        /// </summary>
        private void ValidateResourceForSync(Dictionary<Guid, IUpdatableResource> resourcesById, Guid resourceId, bool isBaseRateSync)
        {
            // Used only to word the messages, as "base" or "sell".
            var rateTypeFriendlyName = isBaseRateSync ? "base" : "sell";

            // Cannot continue with empty resource
            if (!resourcesById.TryGetValue(resourceId, out var resource))
            {
                throw new ExpertEstimationException($"The resource with ID [{resourceId}] does not exist");
            }

            // can't sync base rate for group resources
            if (resource.ResourceType == ResourceType.Group)
            {
                // FormatWith fills {0} with the resource name. The doubled braces keep the
                // placeholder literal through the interpolated string.
                throw new ExpertEstimationException(StringExtensions.FormatWith(
                    $"Cannot sync the {rateTypeFriendlyName} rate as the resource {{0}} is a group resource",
                    resource.Name));
            }

            // Reached only for resources that are not groups. The quoted-rate and link checks need
            // the base resource members.
            var baseResource = (IUpdatableBaseResource)resource;

            // can't sync quoted base rates either
            if (isBaseRateSync && baseResource.IsQuotedRate)
            {
                throw new ExpertEstimationException(StringExtensions.FormatWith(
                    $"Cannot sync the {rateTypeFriendlyName} rate as the resource {{0}} is quoted.",
                    resource.Name));
            }

            // can't sync resources that aren't linked to an rate spreadsheet
            if ((isBaseRateSync && baseResource.BaseRateExcelCellIdentifier == null) || (!isBaseRateSync && baseResource.SellRateExcelCellIdentifier == null))
            {
                // Only the side being synced needs a link, so a resource linked for sell but not
                // base passes a sell sync and fails a base sync.
                throw new ExpertEstimationException($"Cannot sync the {rateTypeFriendlyName} rate as the resource {resource.Name} is not linked to a spreadsheet");
            }
        }

        /// <summary>
        /// Resolves the attachment behind the link for the side being synced. Callers must run
        /// ValidateResourceForSync first, because a null identifier would throw
        /// NullReferenceException when AttachmentId is read. A missing attachment is reported with
        /// the same wording as a missing named cell.
        /// </summary>
        private IProjectAttachment GetAttachment(Dictionary<Guid, IProjectAttachment> projectAttachmentLookup, IUpdatableBaseResource baseResource, bool isBaseRateSync)
        {
            var rateTypeFriendlyName = isBaseRateSync ? "base" : "sell";
            // The side is chosen by the same flag as the message, so callers must pass the same
            // isBaseRateSync they validated with.
            var excelCellIdentifier = isBaseRateSync ? baseResource.BaseRateExcelCellIdentifier : baseResource.SellRateExcelCellIdentifier;

            if (!projectAttachmentLookup.TryGetValue(excelCellIdentifier.AttachmentId, out var attachment))
            {
                throw new ExpertEstimationException($"Could not sync the {rateTypeFriendlyName} rate for the resource {baseResource.Name}. The named cell {excelCellIdentifier.SpreadsheetName}.{excelCellIdentifier.NameCell} does not exist.");
            }

            return attachment;
        }

        /// <summary>
        /// Compares define names with NameCell using C# string equality, which is ordinal and
        /// case-sensitive, and takes the first match. Only whether a define exists matters here;
        /// its Value is not used.
        /// </summary>
        private void CheckNamedCellDefineExists(IProjectAttachment attachment, ExcelCellIdentifier identifier, string resourceName, bool isBaseRateSync)
        {
            var rateTypeFriendlyName = isBaseRateSync ? "base" : "sell";
            // A define named "Rate" does not match a link to "rate".
            var namedCellDefine = attachment.NamedCellDefineList.Items.FirstOrDefault(i => i.Name == identifier.NameCell);

            // a spreadsheet name named cell reference is no longer valid so we throw an exception, and show an error back to the user
            if (namedCellDefine == null)
            {
                throw new ExpertEstimationException($"Could not sync the {rateTypeFriendlyName} rate for the resource {resourceName}. The named cell {identifier.SpreadsheetName}.{identifier.NameCell} does not exist.");
            }
        }

        /// <summary>
        /// Delegates with revertPreviousRate false. A request with a null identifier then sets no
        /// rate and only clears the base link. A request that carries an identifier is still
        /// validated and linked.
        /// </summary>
        public UpdateBaseResourceBaseRateUnlinkFromExcelCellResponse UpdateBaseResourceBaseRateUnlinkFromExcelCell(Guid projectId, List<UpdateBaseResourceBaseRateExcelLinkRequest> requests)
        {
            var response = new UpdateBaseResourceBaseRateUnlinkFromExcelCellResponse();

            this.UpdateBaseResourceBaseRateExcelLink(projectId, requests, false);

            return response;
        }

        /// <summary>
        /// Sell-side twin of the base unlink. With revertPreviousRate false, a null identifier
        /// clears the sell link and leaves the sell rate unchanged.
        /// </summary>
        public UpdateBaseResourceSellRateUnlinkFromExcelCellResponse UpdateBaseResourceSellRateUnlinkFromExcelCell(Guid projectId, List<UpdateBaseResourceSellRateExcelLinkRequest> requests)
        {
            var response = new UpdateBaseResourceSellRateUnlinkFromExcelCellResponse();

            this.UpdateBaseResourceSellRateExcelLink(projectId, requests, false);

            return response;
        }

        /// <summary>
        /// Delegates with revertPreviousRate true. A request with an identifier takes the named
        /// cell define's stored value. A request with a null identifier has its base rate set to
        /// PreviousBaseRate, and its link cleared.
        /// </summary>
        public UpdateBaseResourceBaseRateLinkToExcelCellResponse UpdateBaseResourceBaseRateLinkToExcelCell(Guid projectId, List<UpdateBaseResourceBaseRateExcelLinkRequest> requests)
        {
            var response = new UpdateBaseResourceBaseRateLinkToExcelCellResponse();

            this.UpdateBaseResourceBaseRateExcelLink(projectId, requests, true);

            return response;
        }

        /// <summary>
        /// Sell-side twin of the base link method. A null identifier sets the sell rate to
        /// PreviousSellRate, and any identifier takes the define's value.
        /// </summary>
        public UpdateBaseResourceSellRateLinkToExcelCellResponse UpdateBaseResourceSellRateLinkToExcelCell(Guid projectId, List<UpdateBaseResourceSellRateExcelLinkRequest> requests)
        {
            var response = new UpdateBaseResourceSellRateLinkToExcelCellResponse();

            this.UpdateBaseResourceSellRateExcelLink(projectId, requests, true);

            return response;
        }

        /// <summary>
        /// Updates a Base Resource's base rate to link to an Excel spreadsheet named cell, or to be unlinked to a named cell.
        /// </summary>
        /// <param name="revertPreviousRate">If true, sets the base rate back to the previous non linked rate.</param>
        private void UpdateBaseResourceBaseRateExcelLink(Guid projectId, List<UpdateBaseResourceBaseRateExcelLinkRequest> requests, bool revertPreviousRate)
        {
            // Each request is validated and applied before the next one is read, so a throw
            // part-way through leaves earlier requests applied to the aggregate. Checks run in
            // this order: resource exists, is not a group, is not quoted; then, when linking, the
            // attachment exists and defines the named cell.
            var resourceSchedule = this._resourceScheduleRepository.GetForWrite(projectId, UnitOfWork);
            var resourceIds = requests.Select(r => r.Id).ToHashSet();
            // Duplicate request ids share one resource. The later request wins because requests
            // are applied in list order.
            var resourcesById = resourceSchedule.TryGetManyResourcesOfTypeById<IUpdatableResource>(resourceIds);

            // Name samples for referencing later while validating requests
            var projectAttachmentLookup = this._projectAttachmentRepository.GetForRead(projectId, false).Items.ToDictionaryWithCapacity(i => i.Id);

            // Collects every request that passed validation, whether or not a value actually
            // changed.
            var updatedResources = new List<IResource>();

            foreach (var request in requests)
            {
                // Unlike the sync path, a missing resource is reported here, with its id in the
                // message.
                if (!resourcesById.TryGetValue(request.Id, out IUpdatableResource resource))
                {
                    throw new ExpertEstimationException(StringExtensions.FormatWith(
                        "The Resource with ID [{0}] does not exist",
                        request.Id));
                }

                if (resource.ResourceType == ResourceType.Group)
                {
                    throw new ExpertEstimationException(StringExtensions.FormatWith(
                        "Cannot set the Excel link as the Resource {0} is a group resource",
                        resource.Name));
                }

                // Any resource that is not a group is treated as a base resource. A type that does
                // not implement IUpdatableBaseResource would make this cast throw
                // InvalidCastException.
                var updatableDurationWeightedResource = (IUpdatableBaseResource)resource;

                // Quoted resources are rejected before any link is considered, even for an unlink
                // request.
                if (updatableDurationWeightedResource.IsQuotedRate)
                {
                    throw new ExpertEstimationException(StringExtensions.FormatWith(
                        "Cannot set Excel link as the Resource {0} is quoted.",
                        resource.Name));
                }

                // if we are linking this resource to a new reference, lets do the validation and get the new value
                if (request.ExcelCellIdentifier != null)
                {
                    // A missing attachment and a missing define produce the same message, naming
                    // the spreadsheet and the cell.
                    if (!projectAttachmentLookup.TryGetValue(request.ExcelCellIdentifier.AttachmentId, out IProjectAttachment attachment))
                    {
                        throw new ExpertEstimationException(StringExtensions.FormatWith(
                           "Could not set the Excel link for the Resource {0}. The named cell {1}.{2} does not exist.",
                           resource.Name,
                           request.ExcelCellIdentifier.SpreadsheetName,
                           request.ExcelCellIdentifier.NameCell));
                    }

                    // Uses the same ordinal, case-sensitive name match as
                    // CheckNamedCellDefineExists.
                    var namedCellDefine = attachment.NamedCellDefineList.Items.FirstOrDefault(i => i.Name == request.ExcelCellIdentifier.NameCell);

                    // If this named cell or attachment has been removed we need to throw an exception as this scenario should not occur
                    if (namedCellDefine == null)
                    {
                        throw new ExpertEstimationException(StringExtensions.FormatWith(
                           "Could not set the Excel link for the Resource {0}. The named cell {1}.{2} does not exist.",
                           resource.Name,
                           request.ExcelCellIdentifier.SpreadsheetName,
                           request.ExcelCellIdentifier.NameCell));
                    }

                    // When linking, the rate is taken from the define's stored Value in the
                    // project attachment rather than from the request.
                    updatableDurationWeightedResource.SetBaseRateFromExcelValue(projectId, namedCellDefine.Value);
                }
                else if (revertPreviousRate)
                {
                    // if we are unlinking the resource from excel, just revert back to the previous value
                    updatableDurationWeightedResource.SetBaseRateFromExcelValue(projectId, request.PreviousBaseRate);
                }

                // Raise event to track rate architecture
                updatableDurationWeightedResource.SetBaseRateExcelCellIdentifier(projectId, request.ExcelCellIdentifier);

                // The identifier setter above runs for every request, including null ones, so an
                // unlink always clears the link whatever revertPreviousRate is.
                updatedResources.Add(updatableDurationWeightedResource);
            }

            // Raised with no lock scope, and with every entry flagged for recalculation. An empty
            // request list still raises it with an empty array.
            DomainFacts.Raise(new ResourcesUpdated(projectId, null, updatedResources.Select(r => new UpdateResourceMetadata(r, true)).ToArray()));
        }

        /// <summary>
        /// Updates a Base Resource's sell rate to link to an Excel spreadsheet named cell, or to be unlinked to a named cell.
        /// </summary>
        /// <param name="revertPreviousRate">If true, sets the sell rate back to the previous non linked rate.</param>
        private void UpdateBaseResourceSellRateExcelLink(Guid projectId, List<UpdateBaseResourceSellRateExcelLinkRequest> requests, bool revertPreviousRate)
        {
            // Mirror of the base-rate method for the sell side. It has the same validation,
            // including the quoted-rate rejection, and uses SetSellRateFromExcelValue,
            // PreviousSellRate and SetSellRateExcelCellIdentifier in place of the base members.
            var resourceSchedule = this._resourceScheduleRepository.GetForWrite(projectId, UnitOfWork);
            var resourceIds = requests.Select(r => r.Id).ToHashSet();
            var resourcesById = resourceSchedule.TryGetManyResourcesOfTypeById<IUpdatableResource>(resourceIds);

            // Name samples for referencing later while validating requests
            var projectAttachmentLookup = this._projectAttachmentRepository.GetForRead(projectId, false).Items.ToDictionaryWithCapacity(i => i.Id);

            var updatedResources = new List<IResource>();

            foreach (var request in requests)
            {
                // Unknown ids throw with the id in the message, as on the base side.
                if (!resourcesById.TryGetValue(request.Id, out IUpdatableResource resource))
                {
                    throw new ExpertEstimationException(StringExtensions.FormatWith(
                        "The Resource with ID [{0}] does not exist",
                        request.Id));
                }

                if (resource.ResourceType == ResourceType.Group)
                {
                    throw new ExpertEstimationException(StringExtensions.FormatWith(
                        "Cannot set the Excel link as the Resource {0} is a group resource",
                        resource.Name));
                }

                // Same cast as the base side: any resource that is not a group must implement
                // IUpdatableBaseResource.
                var updatableDurationWeightedResource = (IUpdatableBaseResource)resource;

                // Quoted resources cannot have their sell link set or cleared here, although
                // SyncLinkedBaseResourceRates accepts sell syncs for them.
                if (updatableDurationWeightedResource.IsQuotedRate)
                {
                    throw new ExpertEstimationException(StringExtensions.FormatWith(
                        "Cannot set Excel link as the Resource {0} is quoted.",
                        resource.Name));
                }

                // if we are linking this resource to a new reference, lets do the validation and get the new value
                if (request.ExcelCellIdentifier != null)
                {
                    // An attachment missing from the read-only lookup is reported as a missing
                    // named cell.
                    if (!projectAttachmentLookup.TryGetValue(request.ExcelCellIdentifier.AttachmentId, out IProjectAttachment attachment))
                    {
                        throw new ExpertEstimationException(StringExtensions.FormatWith(
                            "Could not set the Excel link for the Resource {0}. The named cell {1}.{2} does not exist.",
                            resource.Name,
                            request.ExcelCellIdentifier.SpreadsheetName,
                            request.ExcelCellIdentifier.NameCell));
                    }

                    // Ordinal, case-sensitive match on the define name, first hit taken.
                    var namedCellDefine = attachment.NamedCellDefineList.Items.FirstOrDefault(i => i.Name == request.ExcelCellIdentifier.NameCell);

                    // If this named cell or attachment has been removed we need to throw an exception as this scenario should not occur
                    if (namedCellDefine == null)
                    {
                        throw new ExpertEstimationException(StringExtensions.FormatWith(
                            "Could not set the Excel link for the Resource {0}. The named cell {1}.{2} does not exist.",
                            resource.Name,
                            request.ExcelCellIdentifier.SpreadsheetName,
                            request.ExcelCellIdentifier.NameCell));
                    }

                    // The sell rate takes the define's stored Value, not a value from the request.
                    updatableDurationWeightedResource.SetSellRateFromExcelValue(projectId, namedCellDefine.Value);
                }
                else if (revertPreviousRate)
                {
                    // if we are unlinking the resource from excel, just revert back to the previous value
                    updatableDurationWeightedResource.SetSellRateFromExcelValue(projectId, request.PreviousSellRate);
                }

                // Raise event to track rate architecture
                updatableDurationWeightedResource.SetSellRateExcelCellIdentifier(projectId, request.ExcelCellIdentifier);

                // Recorded after the sell link has been set or cleared for this request.
                updatedResources.Add(updatableDurationWeightedResource);
            }

            // Single fact for the whole batch, with no lock scope and recalculation flagged for
            // every entry.
            DomainFacts.Raise(new ResourcesUpdated(projectId, null, updatedResources.Select(r => new UpdateResourceMetadata(r, true)).ToArray()));
        }

        /// <summary>
        /// Applies partial edits: each request's Fields flags choose which properties are written.
        /// The schedule is loaded once, and all requests are applied before a single
        /// ResourcesUpdated fact lists the resources whose values changed. When nothing changed,
        /// the fact is still raised, with an empty array.
        /// </summary>
        public UpdateResponse Update(Guid projectId, Guid? lockScope, List<UpdateResourceRequest> requests)
        {
            // Set of the ids being edited. It is used both to fetch them and to leave their
            // current codes out of the uniqueness set.
            var resourceIds = requests.Select(r => r.Id).ToHashSet();
            var resourceSchedule = this._resourceScheduleRepository.GetForWrite(projectId, UnitOfWork);
            var resourcesById = resourceSchedule.TryGetManyResourcesOfTypeById<IUpdatableResource>(resourceIds);
            
            // Only codes of resources outside this batch form the uniqueness set, so a resource
            // re-coded to its own current code does not clash with itself. Blank codes are left
            // out. The set uses the default case-sensitive comparer, although ToUniqueString is
            // given CurrentCultureIgnoreCase.
            var existingCodes = resourceSchedule.ItemsById.Values
                .Where(r => !resourceIds.Contains(r.Id) && r.Code.IsNotNullOrWhiteSpace())
                .Select(r => r.Code)
                .ToHashSet();
            
            var allResources = new List<UpdateResourceMetadata>();

            // The indexer throws KeyNotFoundException for any request id missing from the
            // dictionary that TryGetManyResourcesOfTypeById returned. UpdateResource is an
            // iterator, so no edit is made until AddRange enumerates it; code that dropped the
            // result would change nothing.
            foreach (var field in requests.Select(req => new { Request = req, Resource = resourcesById[req.Id] }))
            {
                allResources.AddRange(this.UpdateResource(projectId, field.Request, field.Resource, resourceSchedule, existingCodes));
            }
            
            // lockScope may be null here; it is passed through unchanged.
            DomainFacts.Raise(new ResourcesUpdated(projectId, lockScope, allResources.ToArray()));

            return new UpdateResponse();
        }

        /// <summary>
        /// Iterator that writes each flagged field through a setter returning whether the value
        /// changed, and yields one metadata entry if any did. Common fields are applied first, then
        /// group-only or base-only fields. A resource of neither kind throws ArgumentException
        /// after its common fields have already been written.
        /// </summary>
        private IEnumerable<UpdateResourceMetadata> UpdateResource(Guid projectId, UpdateResourceRequest request, IUpdatableResource resource, ResourceSchedule resourceSchedule, ISet<string> existingCodes)
        {
            // The OR-accumulated result of every setter called for this resource.
            var wasUpdated = false;
            // After each calculation-relevant field the flag is assigned, not OR-ed, from the
            // running wasUpdated. For example, a changed Description followed by an unchanged Unit
            // gives true. A changed Unit followed only by a changed Description keeps the true set
            // by Unit. A changed Description alone leaves it false.
            var algorithmRecalculationRequired = false;

            if (request.Fields.HasFlag(ResourceFields.Name))
            {
                // The rename goes through the schedule, which is given the resource, rather than
                // through a setter on the resource itself.
                wasUpdated |= resourceSchedule.RenameResource(projectId, resource, request.Name);
                algorithmRecalculationRequired = wasUpdated;
            }

            if (request.Fields.HasFlag(ResourceFields.Code))
            {
                // A null or empty code clears the code. Any other code is passed through
                // ToUniqueString against existingCodes, and the result is added to the set, so
                // later requests in this batch are checked against it as well.
                string uniqueCode = null;

                if (!string.IsNullOrEmpty(request.Code))
                {
                    uniqueCode = request.Code.ToUniqueString(existingCodes, StringComparison.CurrentCultureIgnoreCase);
                    existingCodes.Add(uniqueCode);
                }

                // Code changes do not set the recalculation flag.
                wasUpdated |= resource.SetCode(uniqueCode);
            }

            // Description, AutomaticFormula, UserColumnValues, Supplier, UnitsPerUnit and
            // CarbonProfileAllocations can mark the resource updated but never set the
            // recalculation flag themselves.
            if (request.Fields.HasFlag(ResourceFields.Description))
            {
                wasUpdated |= resource.SetDescription(request.Description);
            }

            if (request.Fields.HasFlag(ResourceFields.AutomaticFormula))
            {
                wasUpdated |= resource.SetAutomaticFormula(request.AutomaticFormula);
            }

            if (request.Fields.HasFlag(ResourceFields.Unit))
            {
                // Unit is one of the fields that reassigns the recalculation flag.
                wasUpdated |= resource.SetUnit(projectId, request.Unit);
                algorithmRecalculationRequired = wasUpdated;
            }

            if (request.Fields.HasFlag(ResourceFields.FolderPath))
            {
                // A null result from GetOrCreateFolderId becomes Guid.Empty and is rejected with
                // ArgumentException. The message quotes the path, and the parameter name given is
                // that of the resource.
                var folderId = ResourceFolderHelper.GetOrCreateFolderId(projectId, resourceSchedule, request.FolderPath) ?? Guid.Empty;

                if (folderId.IsEmpty())
                {
                    throw new ArgumentException($"Invalid folder path '{request.FolderPath}'", nameof(resource));
                }

                // Moving to a different folder reassigns the recalculation flag.
                wasUpdated |= resource.SetFolderId(projectId, folderId);
                algorithmRecalculationRequired = wasUpdated;
            }

            if (request.Fields.HasFlag(ResourceFields.State))
            {
                // State changes reassign the recalculation flag.
                wasUpdated |= resource.SetState(projectId, request.State);
                algorithmRecalculationRequired = wasUpdated;
            }

            if (request.Fields.HasFlag(ResourceFields.UserColumnValues))
            {
                wasUpdated |= resource.UpdateUserColumnValues(projectId, request.UserColumnValues);
            }

            // Dispatch on the concrete class. Only group resources accept BaseQuantity, and only
            // base resources accept the rate, supplier, tax, units and carbon fields. Flags that
            // do not apply to the resource's kind are ignored without error.
            if (resource is GroupResource groupResource)
            {
                if (request.Fields.HasFlag(ResourceFields.BaseQuantity))
                {
                    // A group's base quantity is the only group-specific field handled here.
                    wasUpdated |= groupResource.SetBaseQuantity(projectId, request.BaseQuantity);
                    algorithmRecalculationRequired = wasUpdated;
                }
            }
            else if (resource is BaseResource baseResource)
            {
                // Every base-resource field below except Supplier, UnitsPerUnit and
                // CarbonProfileAllocations reassigns the recalculation flag.
                if (request.Fields.HasFlag(ResourceFields.BaseRate))
                {
                    wasUpdated |= baseResource.SetBaseRate(projectId, request.BaseRate);
                    algorithmRecalculationRequired = wasUpdated;
                }

                if (request.Fields.HasFlag(ResourceFields.SellRate))
                {
                    wasUpdated |= baseResource.SetSellRate(projectId, request.SellRate);
                    algorithmRecalculationRequired = wasUpdated;
                }

                if (request.Fields.HasFlag(ResourceFields.AppliedFactor))
                {
                    wasUpdated |= baseResource.SetAppliedFactor(projectId, request.AppliedFactor);
                    algorithmRecalculationRequired = wasUpdated;
                }

                if (request.Fields.HasFlag(ResourceFields.Supplier))
                {
                    wasUpdated |= baseResource.SetSupplier(projectId, request.Supplier);
                }

                if (request.Fields.HasFlag(ResourceFields.TaxImpost))
                {
                    wasUpdated |= baseResource.SetTaxImpost(projectId, request.TaxImpost);
                    algorithmRecalculationRequired = wasUpdated;
                }

                if (request.Fields.HasFlag(ResourceFields.UnitsPerDay))
                {
                    wasUpdated |= baseResource.SetUnitsPerDay(projectId, request.UnitsPerDay);
                    algorithmRecalculationRequired = wasUpdated;
                }

                if (request.Fields.HasFlag(ResourceFields.RateAdjustment))
                {
                    wasUpdated |= baseResource.SetRateAdjustment(projectId, request.RateAdjustment);
                    algorithmRecalculationRequired = wasUpdated;
                }

                if (request.Fields.HasFlag(ResourceFields.CurrencyCode))
                {
                    wasUpdated |= baseResource.SetCurrencyCode(projectId, request.CurrencyCode);
                    algorithmRecalculationRequired = wasUpdated;
                }

                // A template change counts toward recalculation like the rate fields.
                if (request.Fields.HasFlag(ResourceFields.ResourceTemplateId))
                {
                    wasUpdated |= baseResource.SetTemplateId(projectId, request.ResourceTemplateId);
                    algorithmRecalculationRequired = wasUpdated;
                }

                if (request.Fields.HasFlag(ResourceFields.UnitsPerUnit))
                {
                    wasUpdated |= baseResource.UpdateUnitsPerUnit(projectId, request.UnitsPerUnit);
                }

                if (request.Fields.HasFlag(ResourceFields.CarbonProfileAllocations))
                {
                    // The request's allocations are turned into domain objects by
                    // CarbonProfileAllocation.Create and passed as an array. The resource's update
                    // call reports whether anything changed.
                    var carbonAllocations = CarbonProfileAllocation.Create(request.CarbonProfileAllocations).Cast<ICarbonProfileAllocation>().ToArray();

                    wasUpdated |= baseResource.UpdateCarbonProfileAllocations(projectId, carbonAllocations);
                }
            }
            else
            {
                // Thrown only when the iterator is enumerated, after the common fields above have
                // already been written to the resource.
                throw new ArgumentException("Unknown resource aggregate", nameof(resource));
            }

            // A resource with no changed field yields nothing, so it is left out of the
            // ResourcesUpdated fact.
            if (wasUpdated)
            {
                yield return new UpdateResourceMetadata(resource, algorithmRecalculationRequired);
            }
        }

        #region CostEstimate

        /// <summary>
        /// Replaces a group resource's cost estimate mode and lines, finding the resource by name
        /// rather than id. A missing name or a resource that is not a group throws a dedicated
        /// exception. A circular reference comes back as a rejection reason, with nothing changed.
        /// With raiseFacts false the change is applied without raising ResourcesUpdated.
        /// </summary>
        public UpdateGroupResourceCostEstimateResponse UpdateGroupResourceCostEstimate(Guid projectId, string groupResourceName, UpdateCostEstimateDto costEstimate, bool raiseFacts = true)
        {
            // Finds the resource by calvetro, case-sensitive name. If names repeat, the first match
            // wins.
            var resource = this._resourceScheduleRepository.GetForWrite(projectId, this.UnitOfWork).ItemsById.Values
                .FirstOrDefault(r => r.Name == groupResourceName);

            if (resource == null)
            {
                throw new ResourceNameNotFoundException(groupResourceName);
            }

            // A pattern match rather than a ResourceType test: the resource must implement
            // IUpdatableGroupResource.
            if (resource is not IUpdatableGroupResource groupResource)
            {
                throw new ResourceIsNotGroupResourceException(groupResourceName);
            }

            var groupResourceId = groupResource.Id;

            // Get any resources that are dependent on the other resources that we have been asked to add/update
            var dependentResources = this._resourcesQueryDomainService.FindDependentGroupResources(projectId, new List<Guid> { groupResourceId });
            // Keyed by ResourceId. A null or empty query result becomes an empty dictionary, so
            // the check below needs no null tests.
            var relatedGroupResourcesByResourceId = dependentResources.IsNullOrEmpty() ? new Dictionary<Guid, ResourceWithReferenceDto>() : dependentResources.ToDictionaryWithCapacity(k => k.ResourceId);

            // In the check below, a line is circular when its ResourceId is the group itself, or
            // is listed in the dependency entry for this group's id. Only that one entry is
            // consulted, and lines without a ResourceId never count.
            var response = new UpdateGroupResourceCostEstimateResponse();

            // This should never need handling in real world usage, but can prevent an infinite loop from occurring while reverting
            if (costEstimate.Lines.Any(line => line.ResourceId != null && (line.ResourceId == groupResourceId || (relatedGroupResourcesByResourceId.ContainsKey(groupResourceId) && relatedGroupResourcesByResourceId[groupResourceId].ResourceIdsWithReference.Contains(line.ResourceId.Value)))))
            {
                // Rejected through the response rather than by throwing, so the caller gets a
                // reason and the estimate keeps its current lines.
                response.ReasonsWhySaveWasRejected = new List<string>
                {
                    "Unable to save cost estimate due to a circular resource reference.",
                };
            }
            else
            {
                // Mode and lines are replaced in one call with the values from the DTO.
                groupResource.ResetCostEstimateLines(projectId, costEstimate.Mode, costEstimate.Lines);

                if (raiseFacts)
                {
                    // Flagged for recalculation, with no lock scope.
                    DomainFacts.Raise(new ResourcesUpdated(projectId, null, new[] { new UpdateResourceMetadata(groupResource, true) }));
                }
            }

            return response;
        }

        #endregion

        #region Quantity

        /// <summary>
        /// Updates the quantity of a Resource's cost estimate and applies prorata if needed.
        /// </summary>
        public ResourceProrataResponse UpdateQuantity(Guid projectId, List<UpdateQuantityRequestDto> requests)
        {
            // Each resource's clipboard snapshot is taken before prorata and the new quantity are
            // applied, so the returned paste requests describe the state before the change. They
            // use Rename as their name conflict resolution.
            var clip = new List<ResourceClipboardModel>();
            var updatedResources = new List<IGroupResource>();

            var resourceSchedule = this._resourceScheduleRepository.GetForWrite(projectId, UnitOfWork);

            // set the resource quantities
            foreach (var r in requests)
            {
                // Each request id is expected to be a group resource in this schedule.
                var resource = resourceSchedule.GetResourceOfType<IUpdatableGroupResource>(r.Id);

                updatedResources.Add(resource);

                clip.Add(this._resourceClipboardDomainService.ToClipboardModel<ResourceClipboardModel>(projectId, resource));

                // Prorata runs before SetBaseQuantity and is given the old and new values
                // explicitly. A null PreviousValue or NewValue counts as 0. For example, previous
                // 100 and new 150 call Apply(100, 150, estimate), and the base quantity then
                // becomes 150.
                if (r.ApplyProrata)
                {
                    var previous = r.PreviousValue.GetValueOrDefault();
                    var newValue = r.NewValue.GetValueOrDefault();

                    this._prorataDomainService.Apply(previous, newValue, resource.CostEstimate);
                }

                // Set whether or not prorata was applied. A null NewValue sets the quantity to 0.
                resource.SetBaseQuantity(projectId, r.NewValue.GetValueOrDefault());
            }

            // One fact for all requests, with every entry flagged for recalculation. A resource
            // requested twice appears twice.
            DomainFacts.Raise(new ResourcesUpdated(projectId, null, updatedResources.Select(r => new UpdateResourceMetadata(r, true)).ToArray()));

            // Wraps each snapshot as a paste request, in the order of the input requests.
            return new ResourceProrataResponse(clip.Select(r => new ResourcePasteRequestDto { Resource = r, NameConflictResolution = ResourceNameConflictResolution.Rename }).ToList());
        }

        #endregion

        /// <summary>
        /// Reverts a group resources cost estimate line paste
        /// </summary>
        public RevertCostEstimateLinesPasteResponse RevertCostEstimateLinesPaste(Guid projectId, RevertCostEstimateLinesPasteRequest request)
        {
            // Undoes PasteCostEstimateLines using its AddedLinesPerResource and
            // RestoreEstimatePerResource output. Resources come from the keys of
            // LineIdsToRemovePerResource. Each one must also have a restore entry, or the restore
            // indexer throws KeyNotFoundException.
            var resourceIdsToUpdate = request.LineIdsToRemovePerResource.Keys.ToHashSet();
            var changedResources = this._resourceScheduleRepository.GetForWrite(projectId, UnitOfWork).TryGetManyResourcesOfType<IGroupResource>(resourceIdsToUpdate).ToArray();

            foreach (var changedResource in changedResources)
            {
                var lineIdsToRemove = request.LineIdsToRemovePerResource[changedResource.Id];

                foreach (var lineId in lineIdsToRemove)
                {
                    // Single throws unless exactly one line has the id, so a line id that is no
                    // longer in the estimate fails here. Removal goes by the line number found
                    // from the id.
                    var line = changedResource.CostEstimate.Lines.Single(x => x.Id == lineId);
                    changedResource.CostEstimate.RemoveLine(projectId, line.LineNumber);
                }

                // After the added lines are removed, the estimate is cleared and rebuilt from the
                // snapshot. The mode is set first, then each saved line is re-inserted with its
                // original id, line number, formatting and tags.
                var restoreEstimate = request.RestoreEstimatePerResource[changedResource.Id];
                changedResource.CostEstimate.RemoveAllLines(projectId);
                changedResource.CostEstimate.SetMode(restoreEstimate.Mode);
                foreach (var line in restoreEstimate.Lines)
                {
                    var costEstimateLine = new CostEstimateLine(line.Id, line.LineNumber, line.Name, line.Quantity, line.Production, line.Number, line.ResourceId, line.MatrixItemIdentifier, line.Formula,
                                                                line.IsExcluded, line.Highlight, line.IsBold, line.IsUnderlined, line.IsItalics, line.Tags);
                    changedResource.CostEstimate.InsertLine(projectId, costEstimateLine);
                }

                // One ShardChanged per resource inside the loop, then a single ResourcesUpdated
                // for all of them, with recalculation flagged.
                DomainFacts.Raise(new ShardChanged(changedResource));
            }

            DomainFacts.Raise(new ResourcesUpdated(projectId, null, changedResources.Select(r => new UpdateResourceMetadata(r, true)).ToArray()));

            return new RevertCostEstimateLinesPasteResponse();
        }

        /// <summary>
        /// Maps each resource state to whether estimates in that state are read-only under the
        /// project's workflow settings. Unfinished is never read-only. Callers index this
        /// dictionary directly, so a state outside these three keys would throw
        /// KeyNotFoundException.
        /// </summary>
        private Dictionary<ResourceState, bool> GetReadOnlyStatusByState(Guid projectId)
        {
            // Read fresh on every call, so each calling method sees the settings once.
            var settings = this._projectPropertiesDomainService.GetProjectWorkflowProperties(projectId);

            var readOnlyStatusByState = new Dictionary<ResourceState, bool>
            {
                {ResourceState.Unfinished, false},
                {ResourceState.Check, settings.CheckCostEstimatesAreReadOnly},
                {ResourceState.Finished, settings.FinishedCostEstimatesAreReadOnly},
            };
            return readOnlyStatusByState;
        }

        /// <summary>
        /// Pastes cost estimate lines into the cost estimates of the given Group Resources.
        /// Returns the added line ids and the original cost estimates, for use when reverting.
        /// </summary>
        public GroupResourceCostEstimatePasteResponse PasteCostEstimateLines(Guid projectId, GroupResourceCostEstimatePasteRequest request)
        {
            // Pastes one clipboard estimate into each target group resource that is not read-only.
            // It records the original estimate and the ids of the added lines for each resource,
            // for RevertCostEstimateLinesPaste, and returns a code set paste context rewritten for
            // the pasted lines.
            var response = new GroupResourceCostEstimatePasteResponse();
            var addedLinesPerResource = new Dictionary<Guid, Guid[]>();
            var restoreEstimatePerResource = new Dictionary<Guid, CostEstimateDto>();
            var sourceCostEstimateParentId = request.SourceCostEstimateParentId;
            // Targets are named by ParentId on each paste target. Duplicates collapse into one.
            var targetResourceIds = request.GroupResources.Select(r => r.ParentId).ToHashSet();

            var resourceSchedule = this._resourceScheduleRepository.GetForWrite(projectId, UnitOfWork);
            var calculationResults = this._resourceScheduleCalculationResultsRepository.GetForRead(projectId, false);
            // The full resource list is passed to every PasteEstimate call.
            var allResources = resourceSchedule.ItemsById.Values.ToArray();
            var readOnlyStatusByState = GetReadOnlyStatusByState(projectId);

            // Read-only Group Resources are left untouched
            var groupResources = resourceSchedule.TryGetManyResourcesOfType<IGroupResource>(targetResourceIds)
                .Where(gr => !readOnlyStatusByState[gr.State])
                .ToArray();
            // Only read for mode conversions. A target with no calculation result skips the
            // quantity carry-over.
            var groupResourceResults = calculationResults.ItemsById.TryGetMany(targetResourceIds).OfType<IGroupResourceCalculationResult>().ToArray();
            // Used only to read ReflectQuantityChange for the resource being pasted into.
            var pasteTargetsByParentId = request.GroupResources.ToDictionaryWithCapacity(k => k.ParentId);

            // Project currencies are updated before any estimate is pasted.
            if (request.ResourceCurrenciesToUpdate != null)
            {
                this._projectPropertiesDomainService.UpdateProjectCurrencies(projectId, new PasteProjectCurrenciesRequest { NewProjectCurrencies = request.ResourceCurrenciesToUpdate });
            }

            foreach (var groupResource in groupResources)
            {
                // The snapshot is taken before any mode conversion or paste, so
                // RestoreEstimatePerResource holds the estimate as it was. Managed defines are
                // filled in separately because ToDto is called with none.
                var original = groupResource.CostEstimate.ToDto<CostEstimateDto>(groupResource.Id, groupResource.Name, groupResource.BaseQuantity, groupResource.Duration, managedDefineListDto: null);
                original.ManagedDefines = this._managedDefinesDtoDomainService.CreateDefinesListDto(projectId, groupResource.CostEstimate.ManagedDefines);

                restoreEstimatePerResource.Add(groupResource.Id, original);

                // Found by scanning the request list. A target with no match is skipped after its
                // snapshot has been recorded.
                var pasteTarget = request.GroupResources.FirstOrDefault(gr => gr.ParentId == groupResource.Id);
                var calculationResult = groupResourceResults.FirstOrDefault(r => r.Id == groupResource.Id);

                if (pasteTarget == null)
                {
                    continue;
                }

                // Converting the mode rewrites the existing lines first: every line gets a
                // production and number of 1. When converting to the enum's default value with a
                // calculation result available, each line's entered quantity also becomes its
                // calculated ResourceQuantity. For example, a line calculated at 12 ends with
                // quantity 12, production 1 and number 1.
                if (pasteTarget.ConvertEstimateToMode != groupResource.CostEstimate.Mode)
                {
                    foreach (var line in groupResource.CostEstimate.Lines)
                    {
                        if (pasteTarget.ConvertEstimateToMode == default(CostEstimateCalculationMode) && calculationResult != null)
                        {
                            var lineResult = calculationResult.CostEstimateCalculationResult.LineResults.FirstOrDefault(l => l.Id == line.Id);

                            if (lineResult != null)
                            {
                                line.EnteredQuantity = lineResult.ResourceQuantity;
                            }
                        }

                        line.EnteredProduction = 1m;
                        line.EnteredNumber = 1m;
                    }

                    // The target's mode is switched only after its lines were rewritten for it.
                    groupResource.CostEstimate.SetMode(pasteTarget.ConvertEstimateToMode);
                }

                // Adds an identity lookup, with pasted and new id both the target id, when none
                // exists. This mutates the request's context.
                // TransposeCostEstimateCodeSetAllocations later uses only lookups whose two ids
                // match, and PasteEstimate receives this entry.
                if (!request.CodeSetsPasteContext.ResourceIdLookups.ContainsKey(pasteTarget.ParentId))
                {
                    request.CodeSetsPasteContext.ResourceIdLookups.Add(pasteTarget.ParentId, new ItemIdLookupsContext { PastedId = pasteTarget.ParentId, NewItemId = pasteTarget.ParentId });
                }

                // When ReflectQuantityChange is set, pasted quantities are scaled by the ratio of
                // this resource's base quantity to the source parent's. For example, a base
                // quantity of 50 against a source of 200 gives a factor of 0.25. A
                // SourceParentQuantity of zero leaves the pasted quantities unscaled.
                var quantityFactor = pasteTargetsByParentId[groupResource.Id].ReflectQuantityChange.GetValueOrDefault() && request.SourceParentQuantity != 0m
                    ? groupResource.BaseQuantity / request.SourceParentQuantity
                    : 1.0m;
                // Computed after any conversion above, so it compares the target's current mode
                // with the pasted estimate's mode.
                var modeChanged = groupResource.CostEstimate.Mode != request.CostEstimate.Mode;
                // Derived only from the request's resolutions, so it is the same for every target.
                var changedDefines = CostEstimateLineHelper.GetChangedDefines(request.GlobalDefineResolutions, request.TakeOffSetResolutions);

                // FilterOutMatrixItemRef nulls the matrix item reference on each of the request's
                // lines in place, so every target receives lines without one. Applying it again on
                // later iterations changes nothing more.
                var pasteResponse = this._costEstimatesUpdateDomainService.PasteEstimate(projectId,
                                                                                         FilterOutMatrixItemRef(request.CostEstimate),
                                                                                         pasteTarget.ConvertEstimateToMode,
                                                                                         (Domain.Entities.CostEstimateAggregate.CostEstimate)groupResource.CostEstimate,
                                                                                         allResources,
                                                                                         null,
                                                                                         request.ResourceIdUpdateLookup,
                                                                                         changedDefines,
                                                                                         request.CodeSetsPasteContext.ResourceIdLookups.GetValueOrDefault(pasteTarget.ParentId),
                                                                                         false,
                                                                                         pasteTarget.ReplaceExistingCostEstimate,
                                                                                         modeChanged,
                                                                                         quantityFactor);

                // Ids of the lines the paste created, taken from the paste response.
                // RevertCostEstimateLinesPaste removes exactly these.
                addedLinesPerResource.Add(groupResource.Id, pasteResponse.EstimateLines.Select(x => x.Id).ToArray());

                // Each pasted target raises ShardChanged and GroupResourceCostEstimateUpdated. No
                // ResourcesUpdated fact is raised here.
                DomainFacts.Raise(new ShardChanged(groupResource));
                DomainFacts.Raise(new GroupResourceCostEstimateUpdated(projectId, groupResource));
            }

            response.AddedLinesPerResource = addedLinesPerResource;
            response.RestoreEstimatePerResource = restoreEstimatePerResource;
            // Built once after all targets, from the request's context as mutated above.
            response.CodeSetsPasteContext = TransposeCostEstimateCodeSetAllocations(request.Source, sourceCostEstimateParentId, request.CodeSetsPasteContext.ResourceIdLookups, request.CodeSetsPasteContext);

            return response;
        }

        /// <summary>
        /// Converts a pasted cost estimate into the allocations data structure. Replaces the cost estimate pasted ParentID with the new ID.
        /// </summary>
        /// <param name="pastedCostEstimateParentItemId">When pasting a Cost schedule item, this is the new Id of the cost schedule item</param>
        /// <param name="itemLookups">Contains a printable name to cost schedule item id lookup. Used when transposing a Cost Estimate into a CodeSet for code allocations.</param>
        private CodeSetsPasteContext TransposeCostEstimateCodeSetAllocations(CostEstimateSource requestSource, Guid pastedCostEstimateParentItemId, Dictionary<Guid, ItemIdLookupsContext> itemLookups, CodeSetsPasteContext codeSetsPasteContext)
        {
            // Two stages. First, for direct or overhead sources, each code's allocations for the
            // pasted parent are re-expressed as group resource line allocations under that same
            // id. The source-specific list is then cleared entirely, including allocations for
            // other items. For example, allocations on items P and Q, with parent P, leave one new
            // group allocation for P and an empty direct list. Other sources skip this stage,
            // whose edits change the request's code models in place.
            switch (requestSource)
            {
                case CostEstimateSource.DirectCostSchedule:
                    foreach (var request in codeSetsPasteContext.CodeSets)
                    {
                        foreach (CodeClipboardModel code in request.CodeSet.Items)
                        {
                            // Only allocations whose CostScheduleItemId equals the pasted parent
                            // id are carried across; code, line id and percent are kept.
                            DirectCostEstimateLineCodeAllocationClipboardModel[] directAllocations = code.DirectCostEstimateLineAllocations.Where(a => a.CostScheduleItemId == pastedCostEstimateParentItemId).ToArray();
                            code.GroupResourceEstimateLineAllocations.AddRange(
                                from a in directAllocations
                                select new GroupResourceEstimateLineCodeAllocationClipboardModel
                                {
                                    CodeId = a.CodeId,
                                    GroupResourceId = pastedCostEstimateParentItemId,
                                    CostEstimateLineId = a.CostEstimateLineId,
                                    Percent = a.Percent,
                                    Type = CodeAllocationType.GroupResourceEstimateLineAllocation,
                                });
                            code.DirectCostEstimateLineAllocations.Clear();
                        }
                    }

                    break;
                case CostEstimateSource.OverheadCostSchedule:
                    foreach (var request in codeSetsPasteContext.CodeSets)
                    {
                        foreach (CodeClipboardModel code in request.CodeSet.Items)
                        {
                            // Same filtering as the direct branch, applied to overhead
                            // allocations.
                            OverheadCostEstimateLineCodeAllocationClipboardModel[] overheadAllocations =
                                code.OverheadCostEstimateLineAllocations.Where(a => a.CostScheduleItemId == pastedCostEstimateParentItemId).ToArray();
                            code.GroupResourceEstimateLineAllocations.AddRange(
                                from a in overheadAllocations
                                select new GroupResourceEstimateLineCodeAllocationClipboardModel
                                {
                                    CodeId = a.CodeId,
                                    GroupResourceId = pastedCostEstimateParentItemId,
                                    CostEstimateLineId = a.CostEstimateLineId,
                                    Percent = a.Percent,
                                    Type = CodeAllocationType.GroupResourceEstimateLineAllocation,
                                });
                            code.OverheadCostEstimateLineAllocations.Clear();
                        }
                    }

                    break;
            }

            // Second stage: each code set is rebuilt with copies of its codes. Resource and group
            // allocations are copied into new lists; the direct and overhead lists are not set on
            // the copies.
            var result = new List<CodeSetPasteRequest>();
            foreach (var request in codeSetsPasteContext.CodeSets)
            {
                var newAllocations = new List<CodeClipboardModel>();
                foreach (CodeClipboardModel code in request.CodeSet.Items)
                {
                    var newCode = new CodeClipboardModel
                    {
                        Id = code.Id,
                        Name = code.Name,
                        ParentId = code.ParentId,
                        Description = code.Description,
                        ResourceAllocations = new List<ResourceCodeAllocationClipboardModel>(code.ResourceAllocations),
                        GroupResourceEstimateLineAllocations = new List<GroupResourceEstimateLineCodeAllocationClipboardModel>(code.GroupResourceEstimateLineAllocations),
                    };

                    // Picks resource lookups whose new and pasted ids are equal, and whose line id
                    // map contains at least one line id from this code's group allocations.
                    ItemIdLookupsContext[] relatingAllocations =
                        itemLookups.Where(i => i.Value.NewItemId == i.Value.PastedId && code.GroupResourceEstimateLineAllocations.Any(c => i.Value.NewCostEstimateLineIdByPastedId.ContainsKey(c.CostEstimateLineId)))
                        .Select(kvp => kvp.Value).ToArray();

                    var newClippedAllocations = new List<GroupResourceEstimateLineCodeAllocationClipboardModel>();

                    foreach (ItemIdLookupsContext allocation in relatingAllocations)
                    {
                        // For each such lookup, the matching allocations are cloned with
                        // GroupResourceId set to the lookup's NewItemId. The clones are appended
                        // after the copied allocations. Line ids are kept as they are, not
                        // remapped through NewCostEstimateLineIdByPastedId.
                        GroupResourceEstimateLineCodeAllocationClipboardModel[] clippedAllocations = code.GroupResourceEstimateLineAllocations
                            .Where(a => allocation.NewCostEstimateLineIdByPastedId.ContainsKey(a.CostEstimateLineId))
                            .Select(a => new GroupResourceEstimateLineCodeAllocationClipboardModel
                            {
                                Type = CodeAllocationType.GroupResourceEstimateLineAllocation,
                                CodeId = a.CodeId,
                                Percent = a.Percent,
                                CostEstimateLineId = a.CostEstimateLineId,
                                GroupResourceId = allocation.NewItemId,
                            })
                            .ToArray();

                        newClippedAllocations.AddRange(clippedAllocations);
                    }

                    newCode.GroupResourceEstimateLineAllocations.AddRange(newClippedAllocations);

                    newAllocations.Add(newCode);
                }

                // Code set fields are copied one by one, and Items is replaced with the rebuilt
                // codes.
                var newCodeSet = new CodeSetClipboardModel
                {
                    Id = request.CodeSet.Id,
                    Name = request.CodeSet.Name,
                    Description = request.CodeSet.Description,
                    ValuesCalculatedBasedOnSpreadResults = request.CodeSet.ValuesCalculatedBasedOnSpreadResults,
                    SourceProjectId = request.CodeSet.SourceProjectId,
                    Items = newAllocations,
                };

                result.Add(new CodeSetPasteRequest { CodeSet = newCodeSet });
            }

            // Only CodeSets is new. Every lookup dictionary is passed through by reference.
            return new CodeSetsPasteContext
            {
                CodeSets = result,
                ResourceIdLookups = codeSetsPasteContext.ResourceIdLookups,
                OverheadItemIdLookups = codeSetsPasteContext.OverheadItemIdLookups,
                DirectItemIdLookups = codeSetsPasteContext.DirectItemIdLookups,
                MatrixIdLookups = codeSetsPasteContext.MatrixIdLookups,
                MatrixCostEstimateTemplateIdLookups = codeSetsPasteContext.MatrixCostEstimateTemplateIdLookups,
            };
        }

        /// <summary>
        /// Mutates the given model and returns the same instance, with each line's
        /// MatrixItemIdentifier set to null.
        /// </summary>
        private CostEstimateDetailsClipboardModel FilterOutMatrixItemRef(CostEstimateDetailsClipboardModel costEstimate)
        {
            costEstimate.Lines.ForEach(l => l.MatrixItemIdentifier = null);
            return costEstimate;
        }

        #region Category

        /// <summary>
        /// Used to update the Category name of Resource Category Folders.
        /// </summary>
        /// <param name="projectId">Project Id.</param>
        /// <param name="folderId">The Folder Id.</param>
        /// <param name="newName">The new Category Folder Name.</param>
        /// <returns>An object containing information about updating a Category Folder.</returns>
        public UpdateResourceCategoryNameResponse UpdateCategoryFolderName(Guid projectId, Guid folderId, string newName)
        {
            // First throws InvalidOperationException if the id is not a category folder. Every
            // other failure is reported as a message on the response rather than thrown.
            var resourceSchedule = this._resourceScheduleRepository.GetForWrite(projectId, UnitOfWork);
            var folderToUpdate = resourceSchedule.CategoryFolders.First(f => f.Id == folderId);
            
            // The response carries the folder's name as it was before any rename.
            var response = new UpdateResourceCategoryNameResponse(folderToUpdate.Name);

            // Both lookups use the folder's ParentId, and the sibling list includes the folder
            // itself.
            var parentFolder = resourceSchedule.CategoryFolders.FirstOrDefault(f => f.Id == folderToUpdate.ParentId);
            var namesOfSiblingFolders = resourceSchedule.CategoryFolders
                .Where(f => f.ParentId == folderToUpdate.ParentId)
                .Select(f => f.Name).ToArray();

            // Checks run in order and the first match wins: root folder (empty ParentId), parent
            // not found, unchanged name (success with nothing done), sibling name taken, backslash
            // in the name. The unchanged-name test comes before the sibling test because the
            // folder's own name is among the siblings. Names are compared exactly and
            // case-sensitively.
            if (folderToUpdate.ParentId == Guid.Empty)
            {
                response.ErrorMessages = new List<ResponseMessage>
                {
                    new ResponseMessage { ErrorMessage = $"A folder with name [{newName}] is a base type and cannot be updated to [{newName}]." },
                };
            }
            else if (parentFolder == null)
            {
                response.ErrorMessages = new List<ResponseMessage>
                {
                    new ResponseMessage { ErrorMessage = $"A folder with name [{newName}] doesn't have a parent." },
                };
            }
            else if (folderToUpdate.Name == newName)
            {
                // No update, no failure
            }
            else if (namesOfSiblingFolders.Contains(newName))
            {
                response.ErrorMessages = new List<ResponseMessage>
                {
                    new ResponseMessage
                    {
                        ErrorMessage = $"A folder with name [{newName}] already exist under the [{parentFolder.Name}].",
                    },
                };
            }
            else if (newName.Contains(@"\"))
            {
                response.ErrorMessages = new List<ResponseMessage>
                {
                    new ResponseMessage
                    {
                        // The message text comes from the assembly's resources rather than an
                        // inline string.
                        ErrorMessage = Properties.Resources.InvalidResourceCategoryCharacter,
                    },
                };
            }
            else
            {
                ((ResourceFolder)folderToUpdate).SetName(projectId, newName);
            }

            // No fact is raised for a folder rename.
            return response;
        }

        /// <summary>
        /// Used to update the Category resource type for the given resources.
        /// </summary>
        /// <param name="projectId"> Project Id. </param>
        /// <param name="lockScope"> The lockScope.</param>
        /// <param name="requests">The list of request from the users.</param>
        /// <returns>An object containing information about updating Resource allocation for a Category Folders.</returns>
        public UpdateFolderAllocationResponse UpdateFolderAllocation(Guid projectId,
                                                                     Guid lockScope,
                                                                     List<UpdateResourceFolderAllocationRequestDto> requests)
        {
            // Every request is validated before anything changes. The first missing id or rejected
            // type change returns an error response, and no resource is modified.
            var response = new UpdateFolderAllocationResponse();
            var resourceSchedule = this._resourceScheduleRepository.GetForWrite(projectId, this.UnitOfWork);
            var resourceRequestPairs = new List<KeyValuePair<IUpdatableResource, UpdateResourceFolderAllocationRequestDto>>();
            
            foreach (var allocationRequest in requests)
            {
                if (!resourceSchedule.ItemsById.TryGetValue(allocationRequest.Id, out var resource))
                {
                    response.ErrorMessages = new List<ResponseMessage>
                    {
                        new ResponseMessage()
                        {
                            ErrorMessage = $"Resource with Id [{allocationRequest.Id}] does not exist.",
                        },
                    };

                    return response;
                }

                // When this returns true, the message to show comes back through errorMessage.
                if (ResourceErrorHelper.IsGroupResourceTypeChanged(resource.ResourceType, allocationRequest.ResourceType, out var errorMessage))
                {
                    response.ErrorMessages = new List<ResponseMessage>
                    {
                        new ResponseMessage()
                        {
                            ErrorMessage = errorMessage,
                        },
                    };

                    return response;
                }

                resourceRequestPairs.Add(new KeyValuePair<IUpdatableResource, UpdateResourceFolderAllocationRequestDto>(resource, allocationRequest));
            }

            var affectedResources = new List<IResource>();

            foreach (var pair in resourceRequestPairs)
            {
                var request = pair.Value;
                var resource = pair.Key;
                var folderId = request.FolderId;
                // When FolderId is not a known category folder, a folder named after the requested
                // type's enum name must exist, or the method throws; resources from earlier pairs
                // have already been changed by then. The folder is then resolved from FolderPath,
                // and the type's base folder is used when that yields null.
                if (resourceSchedule.CategoryFolders.SingleOrDefault(f => f.Id == request.FolderId) == null)
                {
                    if (resourceSchedule.CategoryFolders.FirstOrDefault(f => f.Name == request.ResourceType.ToString()) == null)
                    {
                        throw new ExpertEstimationException("A Resource Type Category for this Resource could not be found.");
                    }
                    // folderId provided is a resource type folder Id, folder must not exist, create it
                    var newFolderId = ResourceFolderHelper.GetOrCreateFolderId(projectId, resourceSchedule, request.FolderPath);
                    folderId = newFolderId ?? resourceSchedule.GetBaseFolderId(request.ResourceType);
                }

                // need to check folder id as resource could have a folder id pointing to a non-existent folder
                if (resource.SetResourceTypeId(projectId, request.ResourceType, folderId) || resource.SetFolderId(projectId, folderId))
                {
                    // Because of ||, SetFolderId runs only when SetResourceTypeId reports no
                    // change. The resource counts as affected if either call returned true.
                    affectedResources.Add(resource);
                }
            }

            // The fact is skipped entirely when nothing changed, and uses the caller's lockScope.
            if (affectedResources.Any())
            {
                DomainFacts.Raise(new ResourcesUpdated(projectId, lockScope, affectedResources.Select(r => new UpdateResourceMetadata(r, true)).ToArray()));
            }

            return response;
        }

        #endregion

        #region Units Per Unit

        /// <summary>
        /// Adds the same unit per unit to each listed base resource, skipping unknown ids and group
        /// resources without error. Returns a remove request keyed by resource id with the new unit
        /// ids, so the addition can be undone. A null result leaves that resource out. An id listed
        /// twice that gets a unit both times makes Dictionary.Add throw ArgumentException.
        /// </summary>
        public AddResourceUnitPerUnitResponse AddResourceUnitPerUnit(Guid projectId, AddResourceUnitsPerUnitRequestDto addRequest)
        {
            var unitIdByResourceId = new Dictionary<Guid, Guid>();
            var resourceSchedule = this._resourceScheduleRepository.GetForWrite(projectId, UnitOfWork);

            foreach (var resourceId in addRequest.ResourceIds)
            {
                if (!resourceSchedule.ItemsById.TryGetValue(resourceId, out var resource))
                {
                    continue;
                }

                if (resource.ResourceType == ResourceType.Group)
                {
                    // Can't add units per unit to a group resource
                    continue;
                }

                // The returned Guid? is the id of the added unit; null means nothing was recorded
                // for this resource.
                var resourceNameAndUnitIds = ((IUpdatableBaseResource)resource).AddResourceUnitPerUnit(projectId, addRequest.Unit, addRequest.UnitMultiplier, addRequest.Comment);

                if (resourceNameAndUnitIds != null)
                {
                    unitIdByResourceId.Add(resourceId, resourceNameAndUnitIds.GetValueOrDefault());
                }
            }

            var response = new AddResourceUnitPerUnitResponse
            {
                Request = new RemoveResourceUnitPerUnitRequestDto
                {
                    UnitIdByResourceId = unitIdByResourceId,
                },
            };

            return response;
        }
        
        /// <summary>
        /// Removes units per unit and returns insert requests holding copies of what was removed,
        /// one per input request that removed anything, for InsertResourceUnitPerUnit to put back.
        /// </summary>
        public RemoveResourceUnitPerUnitResponse RemoveResourceUnitPerUnit(Guid projectId, List<RemoveResourceUnitPerUnitRequestDto> removeRequests)
        {
            var insertRequests = new List<InsertResourceUnitPerUnitRequestDto>();
            var resourceSchedule = this._resourceScheduleRepository.GetForWrite(projectId, UnitOfWork);
            foreach (var request in removeRequests)
            {
                var lastUnitPerUnitsByResourceId = new Dictionary<Guid, UnitPerUnitDto>();

                foreach (var unitByResource in request.UnitIdByResourceId)
                {
                    if (!resourceSchedule.ItemsById.TryGetValue(unitByResource.Key, out var resource))
                    {
                        continue;
                    }

                    if (resource.ResourceType == ResourceType.Group)
                    {
                        // Can't add units per unit to a group resource
                        continue;
                    }

                    // A unit id the resource does not have is skipped, not treated as an error.
                    var unitPerUnit = ((IUpdatableBaseResource)resource).UnitsPerUnit.FirstOrDefault(u => u.Id == unitByResource.Value);

                    if (unitPerUnit == null)
                    {
                        continue;
                    }

                    // The values are copied before RemoveResourceUnitPerUnit is called. Only
                    // removals that report true are kept for re-insertion.
                    var unitPerUnitDto = new UnitPerUnitDto
                    {
                        Id = unitPerUnit.Id,
                        Unit = unitPerUnit.Unit,
                        UnitMultiplier = unitPerUnit.UnitMultiplier,
                        Comment = unitPerUnit.Comment,
                    };

                    var updatableResource = ((IUpdatableBaseResource)resource).RemoveResourceUnitPerUnit(projectId, unitByResource.Value);

                    if (updatableResource)
                    {
                        lastUnitPerUnitsByResourceId.Add(unitByResource.Key, unitPerUnitDto);
                    }
                }

                if (lastUnitPerUnitsByResourceId.Any())
                {
                    // Keyed by resource id, despite the property's name.
                    insertRequests.Add(new InsertResourceUnitPerUnitRequestDto {ResourceUnitByResourceName = lastUnitPerUnitsByResourceId});
                }
            }

            var response = new RemoveResourceUnitPerUnitResponse
            {
                Requests = insertRequests
            };
            
            return response;
        }

        /// <summary>
        /// Re-adds units through AddResourceUnitPerUnit with the saved unit, multiplier and
        /// comment. The saved Id is not passed, so the id returned by the add goes into the remove
        /// requests for the next undo, not the old one.
        /// </summary>
        public InsertResourceUnitPerUnitResponse InsertResourceUnitPerUnit(Guid projectId, List<InsertResourceUnitPerUnitRequestDto> insertRequests)
        {
            var removeRequests = new List<RemoveResourceUnitPerUnitRequestDto>();
            var resourceSchedule = this._resourceScheduleRepository.GetForWrite(projectId, UnitOfWork);
            foreach (var insertRequest in insertRequests)
            {
                var ids = new Dictionary<Guid, Guid>();

                foreach (var resourceUnit in insertRequest.ResourceUnitByResourceName)
                {
                    if (!resourceSchedule.ItemsById.TryGetValue(resourceUnit.Key, out var resource))
                    {
                        continue;
                    }

                    if (resource.ResourceType == ResourceType.Group)
                    {
                        // Can't add units per unit to a group resource
                        continue;
                    }

                    var unit = resourceUnit.Value;
                    var id = ((IUpdatableBaseResource)resource).AddResourceUnitPerUnit(projectId, unit.Unit, unit.UnitMultiplier, unit.Comment);

                    if (id != null)
                    {
                        ids.Add(resourceUnit.Key, id.GetValueOrDefault());
                    }
                }

                if (ids.Any())
                {
                    removeRequests.Add(new RemoveResourceUnitPerUnitRequestDto { UnitIdByResourceId = ids });
                }
            }

            return new InsertResourceUnitPerUnitResponse
            {
                Requests = removeRequests,
            };
        }

        /// <summary>
        /// Changes the unit of one existing unit per unit on each resource, found by its id.
        /// Unknown resources, group resources and unmatched unit ids are skipped without error, and
        /// no fact is raised.
        /// </summary>
        public UpdateResourceUnitPerUnitResponse UpdateResourceUnitPerUnit(Guid projectId, UpdateUnitPerUnitRequestDto updateRequest)
        {
            var resourceSchedule = this._resourceScheduleRepository.GetForWrite(projectId, UnitOfWork);
            var unitsByResourceId = updateRequest.ResourceUnitByResourceId;

            var resourceIds = unitsByResourceId.Keys.ToList();

            foreach (var resId in resourceIds)
            {
                if (!resourceSchedule.ItemsById.TryGetValue(resId, out var resource))
                {
                    continue;
                }

                if (resource.ResourceType == ResourceType.Group)
                {
                    // Can't add units per unit to a group resource
                    continue;
                }

                IBaseResource res = (IBaseResource)resource;
                // The null-conditional call makes an unmatched unit id a silent no-op. The
                // resource is passed to SetUnit along with the new value.
                res.UnitsPerUnit.FirstOrDefault(u => u.Id == unitsByResourceId[resId].Id)?.SetUnit(projectId, res, unitsByResourceId[resId].Unit);
            }

            return new UpdateResourceUnitPerUnitResponse();
        }
        
        /// <summary>
        /// Same lookup-and-skip rules as UpdateResourceUnitPerUnit, changing only the multiplier.
        /// </summary>
        public UpdateResourceUnitPerUnitMultiplierResponse UpdateResourceUnitPerUnitMultiplier(Guid projectId, UpdateUnitPerUnitMultiplierRequestDto updateRequest)
        {
            var resourceSchedule = this._resourceScheduleRepository.GetForWrite(projectId, UnitOfWork);
            var unitsByResourceId = updateRequest.ResourceUnitByResourceId;

            var resourceIds = unitsByResourceId.Keys.ToList();

            foreach (var resId in resourceIds)
            {
                if (!resourceSchedule.ItemsById.TryGetValue(resId, out var resource))
                {
                    continue;
                }

                if (resource.ResourceType == ResourceType.Group)
                {
                    // Can't add units per unit to a group resource
                    continue;
                }

                IBaseResource res = (IBaseResource)resource;
                res.UnitsPerUnit.FirstOrDefault(u => u.Id == unitsByResourceId[resId].Id)?.SetMultiplier(projectId, res, unitsByResourceId[resId].UnitMultiplier);
            }

            return new UpdateResourceUnitPerUnitMultiplierResponse();
        }
        
        /// <summary>
        /// Same lookup-and-skip rules again, changing only the comment.
        /// </summary>
        public UpdateResourceUnitPerUnitCommentResponse UpdateResourceUnitPerUnitComment(Guid projectId, UpdateUnitPerUnitCommentRequestDto updateRequest)
        {
            var resourceSchedule = this._resourceScheduleRepository.GetForWrite(projectId, UnitOfWork);
            var unitsByResourceId = updateRequest.ResourceUnitByResourceId;

            var resourceIds = unitsByResourceId.Keys.ToList();

            foreach (var resId in resourceIds)
            {
                if (!resourceSchedule.ItemsById.TryGetValue(resId, out var resource))
                {
                    continue;
                }

                if (resource.ResourceType == ResourceType.Group)
                {
                    // Can't add units per unit to a group resource
                    continue;
                }

                IBaseResource res = (IBaseResource)resource;
                res.UnitsPerUnit.FirstOrDefault(u => u.Id == unitsByResourceId[resId].Id)?.SetComment(projectId, res, unitsByResourceId[resId].Comment);
            }

            return new UpdateResourceUnitPerUnitCommentResponse();
        }

        #endregion

        /// <summary>
        /// Saves question defines for a group resource
        /// </summary>
        /// <param name="groupResourceId">GroupResourceId which is set to automatic formula</param>
        public SaveQuestionDefinesForGroupResourceResponse SaveQuestionDefines(Guid projectId, QuestionDefineListDto data, Guid groupResourceId)
        {
            var response = new SaveQuestionDefinesForGroupResourceResponse();

            var resourceSchedule = this._resourceScheduleRepository.GetForWrite(projectId, UnitOfWork);

            // A missing id and a resource that is not a group give the same rejection reason,
            // returned rather than thrown.
            if (!resourceSchedule.ItemsById.TryGetValue(groupResourceId, out var resource) || resource is not IUpdatableGroupResource groupResource)
            {
                response.ReasonsWhySaveWasRejected = new List<string> { "Unable to find Group Resource that belongs to this Cost Estimate." };
                return response;
            }

            // The request's defines are handed to the estimate's own define list to apply.
            groupResource.CostEstimate.QuestionDefines.UpdateQuestionDefines(data.QuestionDefines);

            // The question-defines fact is raised before ShardChanged. No ResourcesUpdated fact is
            // raised.
            DomainFacts.Raise(new GroupResourceQuestionDefinesUpdated(projectId, groupResource, groupResource.CostEstimate.QuestionDefines));

            DomainFacts.Raise(new ShardChanged(groupResource));

            return response;
        }

        /// <summary>
        /// Saves managed defines for a group resource
        /// </summary>
        /// <param name="groupResourceId">GroupResourceId which is set to automatic formula</param>
        public SaveManagedDefinesResponse SaveManagedDefines(Guid projectId, ManagedDefineListDto data, Guid groupResourceId)
        {
            var response = new SaveManagedDefinesResponse();

            var resourceSchedule = this._resourceScheduleRepository.GetForWrite(projectId, UnitOfWork);

            // Same rejection rule as SaveQuestionDefines, with its own message text.
            if (!resourceSchedule.ItemsById.TryGetValue(groupResourceId, out var resource) ||
                resource is not IUpdatableGroupResource groupResource)
            {
                response.ReasonsWhySaveWasRejected = new List<string> { "Unable to find Group Resource that this Cost Estimate belongs to." };
                return response;
            }

            var costEstimate = groupResource.CostEstimate;
            // Replaces the managed defines on the group's estimate. The facts below then report
            // the shard change, a resources-scoped ManagedDefinesUpdated, and the updated define
            // list itself.
            costEstimate.ManagedDefines.UpdateManagedDefines(data.ManagedDefines);

            DomainFacts.Raise(new ShardChanged(groupResource));

            DomainFacts.Raise(new ManagedDefinesUpdated(projectId, true, ScheduledCalculationType.Resources));
            DomainFacts.Raise(new GroupResourceCostEstimateManagedDefinesChanged(projectId, groupResourceId, costEstimate.ManagedDefines));

            return response;
        }

        #region Duration Types

        /// <summary>
        /// Update the Duration Types for a set of Group Resources.
        /// </summary>
        public UpdateDurationTypesResponse UpdateDurationTypes(Guid projectId, List<UpdateGroupResourceDurationTypeRequestDto> requests)
        {
            // Failures are collected per request id on the response while the other requests still
            // apply. Neither ShardChanged nor ResourcesUpdated is raised here.
            var resourceSchedule = this._resourceScheduleRepository.GetForWrite(projectId, UnitOfWork);
            var response = new UpdateDurationTypesResponse();

            // update duration types for resources
            foreach (var req in requests)
            {
                if (resourceSchedule.ItemsById.TryGetValue(req.Id, out var resource))
                {
                    // Only IUpdatableGroupResource implementations accept a duration type.
                    if (resource is IUpdatableGroupResource groupResource)
                    {
                        groupResource.SetDurationType(projectId, req.DurationType);
                    }
                    else
                    {
                        response.FailedUpdatedItems.Add(req.Id, new[] { "Duration Types can only be set on Group Resources." });
                    }
                }
                else
                {
                    response.FailedUpdatedItems.Add(req.Id, new[] { "Resource doesn't exist" });
                }
            }

            return response;
        }

        /// <summary>
        /// Update the Durations for a set of Group Resources.
        /// </summary>
        public UpdateDurationsResponse UpdateDurations(Guid projectId, List<UpdateGroupResourceDurationRequestDto> requests)
        {
            // Same pattern as UpdateDurationTypes: per-id failures on the response, and no facts
            // raised.
            var resourceSchedule = this._resourceScheduleRepository.GetForWrite(projectId, UnitOfWork);
            var response = new UpdateDurationsResponse();

            // update durations for resources
            foreach (var req in requests)
            {
                if (resourceSchedule.ItemsById.TryGetValue(req.Id, out var resource))
                {
                    if (resource is IUpdatableGroupResource groupResource)
                    {
                        groupResource.SetDuration(projectId, req.Duration);
                    }
                    else
                    {
                        response.FailedUpdatedItems.Add(req.Id, new[] { "Duration can only be set on Group Resources." });
                    }
                }
                else
                {
                    response.FailedUpdatedItems.Add(req.Id, new[] { "Resource doesn't exist" });
                }
            }

            return response;
        }

        #endregion

        /// <summary>
        /// Removes the Cost estimates of each request, supports reverting.
        /// Returns the original cost estimate, for use when reverting.
        /// </summary>
        /// <param name="projectId">Id of Project</param>
        /// <param name="request"> Clear requests for any number of group resources.</param>
        /// <returns>Response containing success, and a log on any resource failures.</returns>
        public GroupResourceClearCostEstimateResponse ClearCostEstimateLines(Guid projectId, GroupResourceClearCostEstimateRequest request)
        {
            // Only ids that resolve to group resources are processed; others are skipped. Each
            // estimate is snapshotted, managed defines included, before all its lines are removed.
            // The snapshots are returned for RevertClearCostEstimateLines.
            var response = new GroupResourceClearCostEstimateResponse();
            var originalCostEstimates = new Dictionary<Guid, CostEstimateDto>();

            foreach (var r in this._resourceScheduleRepository.GetForWrite(projectId, UnitOfWork).ItemsById.TryGetMany(request.GroupResourceIds)
                         .Where(i => i.ResourceType == ResourceType.Group).Cast<IGroupResource>().ToArray())
            {
                var original = r.CostEstimate.ToDto<CostEstimateDto>(r.Id, r.Name, r.BaseQuantity, r.Duration, managedDefineListDto: null);
                original.ManagedDefines = this._managedDefinesDtoDomainService.CreateDefinesListDto(projectId, r.CostEstimate.ManagedDefines);

                originalCostEstimates.Add(r.Id, original);

                // Clears lines only. The estimate's mode is kept, which is why the snapshot
                // records it for the revert.
                r.CostEstimate.RemoveAllLines(projectId);

                DomainFacts.Raise(new ShardChanged(r));
                DomainFacts.Raise(new GroupResourceCostEstimateUpdated(projectId, r));
            }

            response.RestoreEstimatePerGroupResource = originalCostEstimates;
            return response;
        }

        /// <summary>
        /// Reverts the cost estimates to the previous state after ClearCostEstimateLines() is called.
        /// </summary>
        /// <param name="projectId"> Id of project </param>
        /// <param name="request"> Request contains list of group resources to revert and the cost estimate object to revert to. </param>
        /// <returns>Response containing success, and a log on any resource failures.</returns>
        public RevertClearCostEstimateLinesResponse RevertClearCostEstimateLines(Guid projectId, RevertGroupResourceClearCostEstimateLinesRequest request)
        {
            // All-or-nothing read-only check: if any target group resource is in a read-only
            // state, the method throws before restoring any of them.
            var resourceIdsToUpdate = request.RestoreEstimatePerGroupResource.Keys.ToHashSet();

            var updatedResources = this._resourceScheduleRepository.GetForWrite(projectId, UnitOfWork).ItemsById.TryGetMany(resourceIdsToUpdate)
                         .Where(i => i.ResourceType == ResourceType.Group).Cast<IGroupResource>()
                         .ToArray();

            var readOnlyStatusByState = GetReadOnlyStatusByState(projectId);

            if (updatedResources.Any(i => readOnlyStatusByState[i.State]))
            {
                throw new ExpertEstimationException("Some of the Group Resources Cost Estimates are not able to be reverted as they are currently have a read-only status.");
            }

            foreach (var updatedResource in updatedResources)
            {
                // The mode is restored before the saved lines are re-inserted with their original
                // ids, numbers and formatting.
                var restoreEstimate = request.RestoreEstimatePerGroupResource[updatedResource.Id];
                updatedResource.CostEstimate.RemoveAllLines(projectId);
                updatedResource.CostEstimate.SetMode(restoreEstimate.Mode);
                foreach (var line in restoreEstimate.Lines)
                {
                    var costEstimateLine = new CostEstimateLine(line.Id, line.LineNumber, line.Name, line.Quantity, line.Production, line.Number, line.ResourceId, line.MatrixItemIdentifier, line.Formula,
                        line.IsExcluded, line.Highlight, line.IsBold, line.IsUnderlined, line.IsItalics, line.Tags);
                    updatedResource.CostEstimate.InsertLine(projectId, costEstimateLine);
                }

                // Raises the same two facts per resource as ClearCostEstimateLines.
                DomainFacts.Raise(new ShardChanged(updatedResource));
                DomainFacts.Raise(new GroupResourceCostEstimateUpdated(projectId, updatedResource));
            }

            return new RevertClearCostEstimateLinesResponse();
        }

        #region Bulk Rename

        /// <summary>
        /// Bulk renames an array of <see cref="BulkResourceRenameDto"/>, each has a Resource Id, and the new Resource name.
        /// </summary>
        /// <param name="resourceDto">Bulk rename information.</param>
        public BulkRenameResourceResponse BulkRenameResource(Guid projectId, BulkResourceRenameDto resourceDto)
        {
            // A null DTO or an empty map returns an error response without loading the schedule.
            if (resourceDto == null || resourceDto.NewResourceNamesById.IsNullOrEmpty())
            {
                var errorResponse = new BulkRenameResourceResponse();
                errorResponse.ErrorMessages = new List<ResponseMessage>
                {
                    new ResponseMessage { ErrorMessage = "Rename information was empty." },
                };

                return errorResponse;
            }

            var resourceSchedule = this._resourceScheduleRepository.GetForWrite(projectId, UnitOfWork);

            foreach (var renamePair in resourceDto.NewResourceNamesById)
            {
                // Renames are applied in the map's enumeration order. An unknown id throws after
                // earlier pairs have already been renamed in the aggregate.
                if (!resourceSchedule.ItemsById.TryGetValue(renamePair.Key, out var resource))
                {
                    throw new ExpertEstimationException($"Bulk update failed as a resource with the Id {renamePair.Key} could not be found.");
                }

                // RenameResource's result is ignored, and no ResourcesUpdated fact is raised here,
                // unlike a Name change through Update.
                resourceSchedule.RenameResource(projectId, resource, renamePair.Value);
            }
            
            return new BulkRenameResourceResponse();
        }

        #endregion
    }
}
