/*
 * Keeps a client-side copy of the direct cost schedule in step with the server. The base provider
 * uses the protected overrides to read item and result snapshots, build item models, apply results
 * and announce its loading state and tree depth. After loading, each server message has its own
 * Handle method: it passes the message's id-keyed maps to a base helper that changes the stored
 * models, then publishes a client message built from the ids the helper returns. Edits leave only
 * through the command service, and their effects come back as server messages. Resource provider
 * messages trigger a refresh of the resource details held on the items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Direct;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Dtos.CostSchedules.Entities;
using Calretec.ExpertEstimation.Dtos.CostSchedules.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.DirectCostSchedule;
using Calretec.ExpertEstimation.WebServices.Messages.DirectCostSchedule;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;

namespace Calretec.ExpertEstimation.Client.Providers.CostSchedule
{
    /// <summary>
    /// The direct cost schedule items of the open project, read from the direct cost schedule query
    /// service and kept current from the server's direct cost schedule messages, each republished as
    /// the client message the screens listen to.
    /// </summary>
    public class DirectCostScheduleProvider :
        CostScheduleProvider<DirectCostScheduleItemDataModel, DirectCostScheduleItemEntityDto, DirectCostScheduleItemResultDto>,
        IDirectCostScheduleProvider,
        IHandle<ResourceProviderLoadingStatusChangedClientMessage>,
        IHandle<ResourcesChangedClientMessage>,
        IHandle<DirectCostScheduleItemUserColumnValuesChangedMessage>,
        IHandle<DirectCostScheduleItemsAddedMessage>,
        IHandle<DirectCostScheduleItemsInsertedMessage>,
        IHandle<DirectCostScheduleItemsRemovedMessage>,
        IHandle<DirectCostScheduleItemsUpdatedMessage>,
        IHandle<DirectCostScheduleResultsCalculatedMessage>,
        IHandle<DirectCostScheduleItemBulkParentChangedMessage>,
        IHandle<DirectCostScheduleItemCostEstimatesUpdatedMessage>,
        IHandle<DirectCostScheduleItemNotesLinkedMessage>,
        IHandle<DirectCostScheduleItemNotesUnLinkedMessage>,
        IHandle<DirectCostScheduleItemResourcesChangedMessage>,
        IHandle<DirectCostScheduleItemFormulasChangedMessage>,
        IHandle<DirectCostScheduleItemReadOnlyPropertiesChangedMessage>,
        IHandle<DirectCostScheduleItemQuantitiesChangedMessage>,
        IHandle<DirectCostScheduleItemEstimatedQuantitiesChangedMessage>,
        IHandle<DirectCostScheduleItemUnitsChangedMessage>,
        IHandle<DirectCostScheduleItemDescriptionsChangedMessage>,
        IHandle<DirectCostScheduleItemNumbersChangedMessage>,
        IHandle<DirectCostScheduleItemItemTypesChangedMessage>,
        IHandle<DirectCostScheduleItemModesChangedMessage>,
        IHandle<DirectCostScheduleItemItemStatesChangedMessage>,
        IHandle<DirectCostScheduleItemExcludedFromProjectsChangedMessage>,
        IHandle<DirectCostScheduleItemSpecificMarginValuesChangedMessage>,
        IHandle<DirectCostScheduleItemSpecificMarginTypesChangedMessage>,
        IHandle<DirectCostScheduleItemDurationsChangedMessage>,
        IHandle<DirectCostScheduleItemDurationTypesChangedMessage>,
        IHandle<DirectCostScheduleItemItemWeightingsChangedMessage>,
        IHandle<DirectCostScheduleItemTotalPercentageAllocationsChangedMessage>,
        IHandle<DirectCostScheduleItemIsEligibleForProrataChangedMessage>,
        IHandle<DirectCostScheduleItemIsQuotedChangedMessage>,
        IHandle<DirectCostScheduleItemBoldsChangedMessage>,
        IHandle<DirectCostScheduleItemItalicsChangedMessage>,
        IHandle<DirectCostScheduleItemUnderlinesChangedMessage>,
        IHandle<DirectCostScheduleItemPageBreaksChangedMessage>,
        IHandle<DirectCostScheduleItemHighlightsChangedMessage>,
        IHandle<DirectCostScheduleItemProvisionalSumsChangedMessage>,
        IHandle<DirectCostScheduleItemIsHiddensChangedMessage>,
        IHandle<DirectCostScheduleItemMatrixItemsChangedMessage>
    {
        // Source of the item and result snapshots read by QueryItems and QueryResults; both calls
        // send a request with no fields set.
        private readonly IDirectCostScheduleQueryService _queryService;
        // Used only by AddLine in this class; sending a command does not change any stored item
        // here.
        private readonly IDirectCostScheduleCommandService _commandService;
        // Builds each item model from an entity DTO; CreateModel hands the DTO to it unchanged and
        // returns its result.
        private readonly DirectCostScheduleItemDataModel.Factory _itemFactory;

        // The broker and resource provider go to the base class; the broker comes back as
        // ClientEventBroker, through which every client message in this class is published.
        public DirectCostScheduleProvider(IClientEventBroker clientEventBroker, IResourceProvider resourceProvider,
            IDirectCostScheduleQueryService queryService, IDirectCostScheduleCommandService commandService,
            DirectCostScheduleItemDataModel.Factory itemFactory)
            : base(clientEventBroker, resourceProvider)
        {
            _queryService = queryService;
            _commandService = commandService;
            _itemFactory = itemFactory;
        }

        protected override IEnumerable<DirectCostScheduleItemEntityDto> QueryItems()
        {
            // A null aggregate, or a present aggregate whose Items is null, both fall through to
            // an empty list, so a project without a direct schedule loads as zero items rather
            // than failing on null.
            return _queryService.GetDirectCostSchedule(new GetDirectCostScheduleRequest()).DirectCostScheduleAggregate?.Items
                   ?? new List<DirectCostScheduleItemEntityDto>();
        }

        protected override IEnumerable<DirectCostScheduleItemResultDto> QueryResults()
        {
            // Only the values of the id-keyed results dictionary are returned, and ToArray takes a
            // snapshot of them. A null aggregate, dictionary or values collection anywhere in the
            // chain gives an empty array.
            return _queryService.GetDirectCostScheduleResults(new GetDirectCostScheduleResultsRequest()).DirectCostScheduleResultsAggregate?.ResultsById?.Values?.ToArray()
                   ?? new DirectCostScheduleItemResultDto[0];
        }

        protected override DirectCostScheduleItemDataModel CreateModel(DirectCostScheduleItemEntityDto entityDto)
        {
            return _itemFactory(entityDto);
        }

        protected override void UpdateItemResult(DirectCostScheduleItemDataModel item, DirectCostScheduleItemResultDto resultDto,
            IDictionary<Guid, ResourceType> resourceTypeByResourceId)
        {
            // The model applies the result itself; the resource type map supplied by the base
            // provider is passed through unchanged.
            item.UpdateItemResult(resultDto, resourceTypeByResourceId);
        }

        protected override void PublishLoadingStatus(ProviderLoadedStatus status)
        {
            // Each schedule kind publishes its own loading message type, so the overhead
            // provider's loading does not reach listeners of this one.
            ClientEventBroker.PublishClientMessage(new DirectCostScheduleProviderLoadingStatusChangedClientMessage(status));
        }

        protected override void PublishMaximumAncestryDepthChanged(int maximumAncestryDepth)
        {
            // The depth comes from the base provider; this override only wraps it in the direct
            // schedule's own message type.
            ClientEventBroker.PublishClientMessage(new DirectCostScheduleMaximumAncestryDepthChangedClientMessage(maximumAncestryDepth));
        }

        /// <summary>
        /// The new blank lines reach the provider through the server's inserted message.
        /// </summary>
        public override void AddLine(int itemsToAdd, int insertAtLineNumber, CostEstimateCalculationMode mode)
        {
            // Count, insert position and calculation mode are forwarded as given, with no
            // validation in this method.
            _commandService.InsertBlankScheduleItems(new InsertBlankDirectScheduleItemsRequest
            {
                NumberToAdd = itemsToAdd,
                InsertAtLineNumber = insertAtLineNumber,
                CostEstimateCalculationMode = mode
            });
        }

        // Shared by most handlers: an empty set publishes nothing, so a helper that reports no
        // changed ids causes no screen refresh.
        private void PublishItemsChanged(ISet<Guid> itemIds)
        {
            if (itemIds.Count > 0)
            {
                ClientEventBroker.PublishClientMessage(new DirectCostScheduleItemsChangedClientMessage(itemIds));
            }
        }

        public void Handle(ResourceProviderLoadingStatusChangedClientMessage message)
        {
            // Acts only when both this schedule and the resource provider are loaded; any other
            // status change is ignored.
            if (IsLoaded && message.Status == ProviderLoadedStatus.Loaded)
            {
                // Must run before the publish below so listeners read refreshed resource details.
                RefreshResourceDetails();
                // Every stored id is announced whether or not its details changed: a schedule of 3
                // items publishes one message carrying all 3 ids.
                PublishItemsChanged(new HashSet<Guid>(ItemsById.Keys));
            }
        }

        public void Handle(ResourcesChangedClientMessage message)
        {
            // Either list may be null. Updated and removed resources merge into one set, e.g.
            // updated {A,B} and removed {B,C} give {A,B,C}, so a resource in both lists is
            // refreshed once.
            var resourceIds = new HashSet<Guid>(message.UpdatedResourceIds ?? new HashSet<Guid>());
            resourceIds.UnionWith(message.RemovedResourceIds ?? new HashSet<Guid>());
            // Only the item ids returned by the refresh are announced; an empty result publishes
            // nothing.
            PublishItemsChanged(RefreshResourceDetails(resourceIds));
        }

        /// <summary>
        /// One user column value per item; the screens and reports showing those columns are told
        /// which columns changed.
        /// </summary>
        public void Handle(DirectCostScheduleItemUserColumnValuesChangedMessage message)
        {
            // Filled inside the callback, so it holds the column of every value the callback
            // receives.
            var columnIds = new HashSet<Guid>();
            var itemIds = UpdateItems(message.ColumnValuesByItemId, (item, value) =>
            {
                // An item without user columns has a null dictionary, which is created on first
                // write; a later value for the same column overwrites the earlier one.
                item.UserColumnValues ??= new Dictionary<Guid, string>();
                item.UserColumnValues[value.ColumnId] = value.Value;
                columnIds.Add(value.ColumnId);
            });
            // Both messages share this gate, the item change going out before the column list; if
            // no item id comes back, neither is sent.
            if (itemIds.Count > 0)
            {
                PublishItemsChanged(itemIds);
                ClientEventBroker.PublishClientMessage(new DirectCostScheduleItemUserColumnValuesChangedClientMessage(columnIds));
            }
        }

        public void Handle(DirectCostScheduleItemsAddedMessage message)
        {
            // The ids from AddItems are published without an emptiness check, unlike the removed
            // handler; the scope reference id is passed through as received.
            ClientEventBroker.PublishClientMessage(new DirectCostScheduleItemRowsAddedClientMessage(AddItems(message.AddedItems), message.ScopeReferenceId));
        }

        public void Handle(DirectCostScheduleItemsInsertedMessage message)
        {
            // Same path as the added case, but the client message carries no scope reference id.
            ClientEventBroker.PublishClientMessage(new DirectCostScheduleItemRowsInsertedClientMessage(AddItems(message.InsertedItems)));
        }

        public void Handle(DirectCostScheduleItemsRemovedMessage message)
        {
            // RemoveItems returns an array rather than a set; an empty one publishes nothing.
            var removedIds = RemoveItems(message.RemovedIds);
            if (removedIds.Length > 0)
            {
                ClientEventBroker.PublishClientMessage(new DirectCostScheduleItemRowsRemovedClientMessage(removedIds));
            }
        }

        public void Handle(DirectCostScheduleItemsUpdatedMessage message)
        {
            // Whole updated items are handed to ReplaceItems, and only the ids it returns are
            // announced.
            PublishItemsChanged(ReplaceItems(message.UpdatedItems));
        }

        public void Handle(DirectCostScheduleResultsCalculatedMessage message)
        {
            // The calculated message goes out even when no result changed, so listeners hear that
            // each calculation finished; the item and total messages follow only for changed ids.
            var ids = ApplyResults(message.ItemResultsThatChanged);
            ClientEventBroker.PublishClientMessage(new DirectCostScheduleResultsCalculatedClientMessage());
            PublishItemsChanged(ids);
            if (ids.Count > 0)
            {
                // The items' estimated totals changed: the project summary's allocation grid sums them again.
                ClientEventBroker.PublishClientMessage(new ClientInfrastructure.Events.Messages.ProjectSummary.SpecificMargin.EstimatedTotalUpdatedClientMessage());
            }
        }

        public void Handle(DirectCostScheduleItemBulkParentChangedMessage message)
        {
            // The direct and effective parent maps are applied together; the parent-changed
            // message takes the place of the general item-changed one here.
            var itemIds = UpdateParents(message.ParentIdByItemId, message.EffectiveParentIdByItemId);
            if (itemIds.Count > 0)
            {
                ClientEventBroker.PublishClientMessage(new DirectCostScheduleItemsParentChangedClientMessage(itemIds));
            }
        }

        public void Handle(DirectCostScheduleItemCostEstimatesUpdatedMessage message)
        {
            // Each summary DTO is wrapped in a new CostEstimateSummaryModel that replaces the
            // item's previous one; the ids go out in the cost-estimate message, not the general
            // changed message.
            var itemIds = UpdateItems(message.CostEstimateSummaryByItemId, (item, value) => item.CostEstimateSummary = new CostEstimateSummaryModel(value));
            if (itemIds.Count > 0)
            {
                ClientEventBroker.PublishClientMessage(new DirectCostScheduleItemCostEstimateUpdatedClientMessage(itemIds));
            }
        }

        public void Handle(DirectCostScheduleItemNotesLinkedMessage message)
        {
            // The third argument tells the helper whether links are being added (true) or removed
            // (false); the client message carries no ids, so listeners must re-read the items.
            if (UpdateNoteLinks(message.NewNoteLinksByItemId, message.ProjectId, true).Count > 0)
            {
                ClientEventBroker.PublishClientMessage(new DirectCostScheduleItemNotesLinkedClientMessage());
            }
        }

        public void Handle(DirectCostScheduleItemNotesUnLinkedMessage message)
        {
            if (UpdateNoteLinks(message.NotesUnLinkedByItemId, message.ProjectId, false).Count > 0)
            {
                ClientEventBroker.PublishClientMessage(new DirectCostScheduleItemNotesUnlinkedClientMessage());
            }
        }

        public void Handle(DirectCostScheduleItemResourcesChangedMessage message)
        {
            // Resource ids per item are handed to the base helper, which also owns the resource
            // details that RefreshResourceDetails rebuilds.
            PublishItemsChanged(UpdateResources(message.ResourceIdsByItemId));
        }

        public void Handle(DirectCostScheduleItemFormulasChangedMessage message)
        {
            // Formula text and the summation flag arrive in separate maps; the union announces an
            // item in both only once, e.g. {A} and {A,B} publish {A,B}.
            var itemIds = UpdateItems(message.FormulaByItemId, (item, value) => item.Formula = value);
            itemIds.UnionWith(UpdateItems(message.IsSummationFormulaByItemId, (item, value) => item.IsSummationFormula = value));
            PublishItemsChanged(itemIds);
        }

        public void Handle(DirectCostScheduleItemReadOnlyPropertiesChangedMessage message)
        {
            // Five read-only flags arrive as five maps, applied in turn; merging their ids lets
            // one message cover all of them.
            var itemIds = UpdateItems(message.QuantityReadOnlysById, (item, value) => item.IsQuantityReadOnly = value);
            itemIds.UnionWith(UpdateItems(message.EstimatedQuantityReadOnlysById, (item, value) => item.IsEstimatedQuantityReadOnly = value));
            itemIds.UnionWith(UpdateItems(message.DurationReadOnlysById, (item, value) => item.IsDurationReadOnly = value));
            itemIds.UnionWith(UpdateItems(message.EstimatedFieldsReadOnlysById, (item, value) => item.AreEstimateFieldsReadOnly = value));
            itemIds.UnionWith(UpdateItems(message.FormulaReadOnlysById, (item, value) => item.IsFormulaReadOnly = value));
            PublishItemsChanged(itemIds);
        }

        public void Handle(DirectCostScheduleItemQuantitiesChangedMessage message)
        {
            PublishItemsChanged(UpdateItems(message.QuantitiesByItemId, (item, value) => item.Quantity = value));
        }

        /// <summary>
        /// Sent after an accepted edit or an Undo, and after a refused one with the value the item still holds.
        /// </summary>
        public void Handle(DirectCostScheduleItemEstimatedQuantitiesChangedMessage message)
        {
            PublishItemsChanged(UpdateItems(message.EstimatedQuantityByItemId, (item, value) => item.EstimatedQuantity = value));
        }

        public void Handle(DirectCostScheduleItemUnitsChangedMessage message)
        {
            PublishItemsChanged(UpdateItems(message.UnitsByItemId, (item, value) => item.Unit = value));
        }

        public void Handle(DirectCostScheduleItemDescriptionsChangedMessage message)
        {
            PublishItemsChanged(UpdateItems(message.DescriptionsByItemId, (item, value) => item.Description = value));
        }

        public void Handle(DirectCostScheduleItemNumbersChangedMessage message)
        {
            PublishItemsChanged(UpdateItems(message.ItemNumbersByItemId, (item, value) => item.ItemNumber = value));
        }

        public void Handle(DirectCostScheduleItemItemTypesChangedMessage message)
        {
            PublishItemsChanged(UpdateItems(message.ItemTypesById, (item, value) => item.ItemType = value));
        }

        public void Handle(DirectCostScheduleItemModesChangedMessage message)
        {
            PublishItemsChanged(UpdateItems(message.ModesById, (item, value) => item.Mode = value));
        }

        public void Handle(DirectCostScheduleItemItemStatesChangedMessage message)
        {
            PublishItemsChanged(UpdateItems(message.ItemStatesById, (item, value) => item.ItemState = value));
        }

        public void Handle(DirectCostScheduleItemExcludedFromProjectsChangedMessage message)
        {
            PublishItemsChanged(UpdateItems(message.ExcludedValuesByItemId, (item, value) => item.ExcludedFromProject = value));
        }

        public void Handle(DirectCostScheduleItemSpecificMarginValuesChangedMessage message)
        {
            // Margin value and margin type arrive in separate messages, so an item holds the new
            // value with its old type until the type message is handled.
            PublishItemsChanged(UpdateItems(message.SpecificMarginValuesByItemId, (item, value) => item.MarginValue = value));
        }

        public void Handle(DirectCostScheduleItemSpecificMarginTypesChangedMessage message)
        {
            PublishItemsChanged(UpdateItems(message.SpecificMarginTypesByItemId, (item, value) => item.MarginType = value));
        }

        public void Handle(DirectCostScheduleItemDurationsChangedMessage message)
        {
            // Duration and duration type, like margin value and type, are applied by separate
            // handlers.
            PublishItemsChanged(UpdateItems(message.DurationsByItemId, (item, value) => item.Duration = value));
        }

        public void Handle(DirectCostScheduleItemDurationTypesChangedMessage message)
        {
            PublishItemsChanged(UpdateItems(message.DurationTypesByItemId, (item, value) => item.DurationType = value));
        }

        public void Handle(DirectCostScheduleItemItemWeightingsChangedMessage message)
        {
            PublishItemsChanged(UpdateItems(message.ItemWeightingsByItemId, (item, value) => item.ItemWeighting = value));
            // Published even when no item changed, and it is the shared cost-schedule message
            // type, so its listeners cannot tell which schedule sent it.
            ClientEventBroker.PublishClientMessage(new CostScheduleItemWeightingsUpdatedClientMessage());
        }

        public void Handle(DirectCostScheduleItemTotalPercentageAllocationsChangedMessage message)
        {
            PublishItemsChanged(UpdateItems(message.TotalAllocationsByItemId, (item, value) => item.TotalPercentageAllocated = value));
        }

        public void Handle(DirectCostScheduleItemIsEligibleForProrataChangedMessage message)
        {
            PublishItemsChanged(UpdateItems(message.EligibleForProRataByItemId, (item, value) => item.IsEligibleForProrata = value));
        }

        public void Handle(DirectCostScheduleItemIsQuotedChangedMessage message)
        {
            PublishItemsChanged(UpdateItems(message.IsQuotedByItemId, (item, value) => item.IsQuoted = value));
        }

        public void Handle(DirectCostScheduleItemBoldsChangedMessage message)
        {
            PublishItemsChanged(UpdateItems(message.BoldsById, (item, value) => item.Bold = value));
        }

        public void Handle(DirectCostScheduleItemItalicsChangedMessage message)
        {
            PublishItemsChanged(UpdateItems(message.ItalicsById, (item, value) => item.Italics = value));
        }

        public void Handle(DirectCostScheduleItemUnderlinesChangedMessage message)
        {
            PublishItemsChanged(UpdateItems(message.UnderlinesById, (item, value) => item.Underline = value));
        }

        public void Handle(DirectCostScheduleItemPageBreaksChangedMessage message)
        {
            PublishItemsChanged(UpdateItems(message.PageBreaksById, (item, value) => item.HasPreceedingPageBreak = value));
        }

        public void Handle(DirectCostScheduleItemHighlightsChangedMessage message)
        {
            PublishItemsChanged(UpdateItems(message.HighlightsById, (item, value) => item.Highlight = value));
        }

        public void Handle(DirectCostScheduleItemProvisionalSumsChangedMessage message)
        {
            // Provisional sums, hidden flags and matrix identifiers have handlers in the direct
            // provider only.
            PublishItemsChanged(UpdateItems(message.ProvisionalSumByItemId, (item, value) => item.ProvisionalSum = value));
        }

        public void Handle(DirectCostScheduleItemIsHiddensChangedMessage message)
        {
            PublishItemsChanged(UpdateItems(message.IsHiddenByItemId, (item, value) => item.IsHidden = value));
        }

        public void Handle(DirectCostScheduleItemMatrixItemsChangedMessage message)
        {
            PublishItemsChanged(UpdateItems(message.MatrixItemIdentifierByItemId, (item, value) => item.MatrixItemIdentifier = value));
        }
    }
}
