/*
 * Keeps a client-side copy of the overhead cost schedule in step with the server, in the same way
 * as the direct provider but with the overhead query, command and message types. The base provider
 * uses the protected overrides to fetch snapshots, build models, apply results and announce
 * loading and tree depth. Each server message has its own Handle method that passes the message's
 * maps to a base helper and publishes the ids it returns. Unlike the direct provider, calculated
 * results and parent changes are announced only as general item changes, and there are no
 * provisional sum, hidden or matrix handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Overhead;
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
using Calretec.ExpertEstimation.WebServices.OverheadCostSchedule;
using Calretec.ExpertEstimation.WebServices.Messages.OverheadCostSchedule;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead;

namespace Calretec.ExpertEstimation.Client.Providers.CostSchedule
{
    /// <summary>
    /// The overhead cost schedule items of the open project, read from the overhead cost schedule query
    /// service and kept current from the server's overhead cost schedule messages, each republished as
    /// the client message the screens listen to.
    /// </summary>
    public class OverheadCostScheduleProvider :
        CostScheduleProvider<OverheadCostScheduleItemDataModel, OverheadCostScheduleItemEntityDto, OverheadCostScheduleItemResultDto>,
        IOverheadCostScheduleProvider,
        IHandle<ResourceProviderLoadingStatusChangedClientMessage>,
        IHandle<ResourcesChangedClientMessage>,
        IHandle<OverheadCostScheduleItemUserColumnValueChangedMessage>,
        IHandle<OverheadCostScheduleItemsAddedMessage>,
        IHandle<OverheadCostScheduleItemsInsertedMessage>,
        IHandle<OverheadCostScheduleItemsRemovedMessage>,
        IHandle<OverheadCostScheduleUpdatedMessage>,
        IHandle<OverheadCostScheduleResultsCalculatedMessage>,
        IHandle<OverheadCostScheduleItemBulkParentChangedMessage>,
        IHandle<OverheadCostScheduleItemCostEstimatesUpdatedMessage>,
        IHandle<OverheadCostScheduleItemNotesLinkedMessage>,
        IHandle<OverheadCostScheduleItemNotesUnLinkedMessage>,
        IHandle<OverheadCostScheduleItemResourcesChangedMessage>,
        IHandle<OverheadCostScheduleItemFormulasChangedMessage>,
        IHandle<OverheadCostScheduleItemReadOnlyPropertiesChangedMessage>,
        IHandle<OverheadCostScheduleItemQuantitiesChangedMessage>,
        IHandle<OverheadCostScheduleItemEstimatedQuantitiesChangedMessage>,
        IHandle<OverheadCostScheduleItemUnitsChangedMessage>,
        IHandle<OverheadCostScheduleItemDescriptionsChangedMessage>,
        IHandle<OverheadCostScheduleItemNumbersChangedMessage>,
        IHandle<OverheadCostScheduleItemItemTypesChangedMessage>,
        IHandle<OverheadCostScheduleItemModesChangedMessage>,
        IHandle<OverheadCostScheduleItemItemStatesChangedMessage>,
        IHandle<OverheadCostScheduleItemExcludedFromProjectsChangedMessage>,
        IHandle<OverheadCostScheduleItemSpecificMarginValuesChangedMessage>,
        IHandle<OverheadCostScheduleItemSpecificMarginTypesChangedMessage>,
        IHandle<OverheadCostScheduleItemDurationsChangedMessage>,
        IHandle<OverheadCostScheduleItemDurationTypesChangedMessage>,
        IHandle<OverheadCostScheduleItemItemWeightingsChangedMessage>,
        IHandle<OverheadCostScheduleItemTotalPercentageAllocationsChangedMessage>,
        IHandle<OverheadCostScheduleItemIsEligibleForProrataChangedMessage>,
        IHandle<OverheadCostScheduleItemIsQuotedChangedMessage>,
        IHandle<OverheadCostScheduleItemBoldsChangedMessage>,
        IHandle<OverheadCostScheduleItemItalicsChangedMessage>,
        IHandle<OverheadCostScheduleItemUnderlinesChangedMessage>,
        IHandle<OverheadCostScheduleItemPageBreaksChangedMessage>,
        IHandle<OverheadCostScheduleItemHighlightsChangedMessage>
    {
        // Supplies the item and result snapshots; both queries send a request with no fields set.
        private readonly IOverheadCostScheduleQueryService _queryService;
        // Only AddLine sends commands; no stored item is changed by sending one.
        private readonly IOverheadCostScheduleCommandService _commandService;
        // Turns an entity DTO into an item model; CreateModel returns its result as is.
        private readonly OverheadCostScheduleItemDataModel.Factory _itemFactory;

        // The base class keeps the broker and resource provider; every client message here goes
        // through its ClientEventBroker.
        public OverheadCostScheduleProvider(IClientEventBroker clientEventBroker, IResourceProvider resourceProvider,
            IOverheadCostScheduleQueryService queryService, IOverheadCostScheduleCommandService commandService,
            OverheadCostScheduleItemDataModel.Factory itemFactory)
            : base(clientEventBroker, resourceProvider)
        {
            _queryService = queryService;
            _commandService = commandService;
            _itemFactory = itemFactory;
        }

        protected override IEnumerable<OverheadCostScheduleItemEntityDto> QueryItems()
        {
            // A null schedule or null Items list both yield an empty list, so a project without
            // overheads loads as zero items.
            return _queryService.GetOverheadCostSchedule(new GetOverheadCostScheduleRequest()).OverheadCostSchedule?.Items
                   ?? new List<OverheadCostScheduleItemEntityDto>();
        }

        protected override IEnumerable<OverheadCostScheduleItemResultDto> QueryResults()
        {
            // The keys of the id-keyed dictionary are dropped and its values copied to an array;
            // any null in the chain gives an empty array instead.
            return _queryService.GetOverheadCostScheduleResults(new GetOverheadCostScheduleResultsRequest()).OverheadCostScheduleResults?.ResultsById?.Values?.ToArray()
                   ?? new OverheadCostScheduleItemResultDto[0];
        }

        protected override OverheadCostScheduleItemDataModel CreateModel(OverheadCostScheduleItemEntityDto entityDto)
        {
            return _itemFactory(entityDto);
        }

        protected override void UpdateItemResult(OverheadCostScheduleItemDataModel item, OverheadCostScheduleItemResultDto resultDto,
            IDictionary<Guid, ResourceType> resourceTypeByResourceId)
        {
            // The model applies the result; the resource type map from the base provider passes
            // through untouched.
            item.UpdateItemResult(resultDto, resourceTypeByResourceId);
        }

        protected override void PublishLoadingStatus(ProviderLoadedStatus status)
        {
            // Uses the overhead loading message type, kept apart from the direct schedule's own
            // type.
            ClientEventBroker.PublishClientMessage(new OverheadCostScheduleProviderLoadingStatusChangedClientMessage(status));
        }

        protected override void PublishMaximumAncestryDepthChanged(int maximumAncestryDepth)
        {
            // Wraps the depth computed by the base provider in the overhead schedule's own message
            // type.
            ClientEventBroker.PublishClientMessage(new OverheadCostScheduleMaximumAncestryDepthChangedClientMessage(maximumAncestryDepth));
        }

        /// <summary>
        /// The new blank lines reach the provider through the server's inserted message.
        /// </summary>
        public override void AddLine(int itemsToAdd, int insertAtLineNumber, CostEstimateCalculationMode mode)
        {
            // The arguments are forwarded unchanged and without validation; the inserted rows
            // return through the server's inserted message.
            _commandService.InsertBlankScheduleItems(new InsertBlankOverheadScheduleItemsRequest
            {
                NumberToAdd = itemsToAdd,
                InsertAtLineNumber = insertAtLineNumber,
                CostEstimateCalculationMode = mode
            });
        }

        // An empty id set publishes nothing, so handlers can call this without checking for
        // changes first.
        private void PublishItemsChanged(ISet<Guid> itemIds)
        {
            if (itemIds.Count > 0)
            {
                ClientEventBroker.PublishClientMessage(new OverheadCostScheduleItemsChangedClientMessage(itemIds));
            }
        }

        public void Handle(ResourceProviderLoadingStatusChangedClientMessage message)
        {
            // Runs only when this schedule has loaded and the resource provider reports Loaded;
            // other statuses are ignored.
            if (IsLoaded && message.Status == ProviderLoadedStatus.Loaded)
            {
                // Called before the publish so listeners read refreshed resource details.
                RefreshResourceDetails();
                // Announces every stored id, changed or not: 5 items give one message with 5 ids.
                PublishItemsChanged(new HashSet<Guid>(ItemsById.Keys));
            }
        }

        public void Handle(ResourcesChangedClientMessage message)
        {
            // Null lists count as empty; updated {A} and removed {A,C} merge to {A,C}, refreshed
            // once each.
            var resourceIds = new HashSet<Guid>(message.UpdatedResourceIds ?? new HashSet<Guid>());
            resourceIds.UnionWith(message.RemovedResourceIds ?? new HashSet<Guid>());
            // The refresh returns the affected item ids, and only those are announced.
            PublishItemsChanged(RefreshResourceDetails(resourceIds));
        }

        /// <summary>
        /// One user column value per item; the screens and reports showing those columns are told
        /// which columns changed.
        /// </summary>
        public void Handle(OverheadCostScheduleItemUserColumnValueChangedMessage message)
        {
            // Collected inside the callback, so it lists the column of every value the callback
            // receives.
            var columnIds = new HashSet<Guid>();
            var itemIds = UpdateItems(message.ColumnValuesByItemId, (item, value) =>
            {
                // A null dictionary is created on first write; repeating a column for the same
                // item keeps the last value.
                item.UserColumnValues ??= new Dictionary<Guid, string>();
                item.UserColumnValues[value.ColumnId] = value.Value;
                columnIds.Add(value.ColumnId);
            });
            // One gate covers both messages, item change first; no returned ids means neither goes
            // out.
            if (itemIds.Count > 0)
            {
                PublishItemsChanged(itemIds);
                ClientEventBroker.PublishClientMessage(new OverheadCostScheduleItemUserColumnValuesChangedClientMessage(columnIds));
            }
        }

        public void Handle(OverheadCostScheduleItemsAddedMessage message)
        {
            // The ids from AddItems are published without an emptiness check, together with the
            // message's scope reference id.
            ClientEventBroker.PublishClientMessage(new OverheadCostScheduleItemRowsAddedClientMessage(AddItems(message.AddedItems), message.ScopeReferenceId));
        }

        public void Handle(OverheadCostScheduleItemsInsertedMessage message)
        {
            // Like the added case, minus the scope reference id.
            ClientEventBroker.PublishClientMessage(new OverheadCostScheduleItemRowsInsertedClientMessage(AddItems(message.InsertedItems)));
        }

        public void Handle(OverheadCostScheduleItemsRemovedMessage message)
        {
            // RemoveItems returns an array; an empty one publishes nothing.
            var removedIds = RemoveItems(message.RemovedIds);
            if (removedIds.Length > 0)
            {
                ClientEventBroker.PublishClientMessage(new OverheadCostScheduleItemRowsRemovedClientMessage(removedIds));
            }
        }

        public void Handle(OverheadCostScheduleUpdatedMessage message)
        {
            // The message carries whole items, which ReplaceItems swaps in before their ids are
            // announced.
            PublishItemsChanged(ReplaceItems(message.UpdatedItems));
        }

        public void Handle(OverheadCostScheduleResultsCalculatedMessage message)
        {
            // Unlike the direct provider, no separate calculated message or estimated total
            // message is sent; nothing goes out when no result changed.
            PublishItemsChanged(ApplyResults(message.ItemResultsThatChanged));
        }

        public void Handle(OverheadCostScheduleItemBulkParentChangedMessage message)
        {
            // Direct and effective parents are applied together, but the change is announced as a
            // general item change, not a parent-changed message.
            PublishItemsChanged(UpdateParents(message.ParentIdByItemId, message.EffectiveParentIdByItemId));
        }

        public void Handle(OverheadCostScheduleItemCostEstimatesUpdatedMessage message)
        {
            // A new CostEstimateSummaryModel replaces each item's summary; only the cost-estimate
            // message is sent, with the changed ids.
            var itemIds = UpdateItems(message.CostEstimateSummaryByItemId, (item, value) => item.CostEstimateSummary = new CostEstimateSummaryModel(value));
            if (itemIds.Count > 0)
            {
                ClientEventBroker.PublishClientMessage(new OverheadCostScheduleItemCostEstimateUpdatedClientMessage(itemIds));
            }
        }

        public void Handle(OverheadCostScheduleItemNotesLinkedMessage message)
        {
            // true adds links and false removes them in the shared helper; the client message
            // carries no ids.
            if (UpdateNoteLinks(message.NewNoteLinksByItemId, message.ProjectId, true).Count > 0)
            {
                ClientEventBroker.PublishClientMessage(new OverheadCostScheduleItemNotesLinkedClientMessage());
            }
        }

        public void Handle(OverheadCostScheduleItemNotesUnLinkedMessage message)
        {
            if (UpdateNoteLinks(message.NotesUnLinkedByItemId, message.ProjectId, false).Count > 0)
            {
                ClientEventBroker.PublishClientMessage(new OverheadCostScheduleItemNotesUnlinkedClientMessage());
            }
        }

        public void Handle(OverheadCostScheduleItemResourcesChangedMessage message)
        {
            // Per-item resource ids go to the base helper; the ids it returns are announced.
            PublishItemsChanged(UpdateResources(message.ResourceIdsByItemId));
        }

        public void Handle(OverheadCostScheduleItemFormulasChangedMessage message)
        {
            // Formula text and summation flag come in separate maps; an item in both is announced
            // once, e.g. {B} and {B,C} publish {B,C}.
            var itemIds = UpdateItems(message.FormulaByItemId, (item, value) => item.Formula = value);
            itemIds.UnionWith(UpdateItems(message.IsSummationFormulaByItemId, (item, value) => item.IsSummationFormula = value));
            PublishItemsChanged(itemIds);
        }

        public void Handle(OverheadCostScheduleItemReadOnlyPropertiesChangedMessage message)
        {
            // The five read-only flags are applied map by map and their ids merged into a single
            // change message.
            var itemIds = UpdateItems(message.QuantityReadOnlysById, (item, value) => item.IsQuantityReadOnly = value);
            itemIds.UnionWith(UpdateItems(message.EstimatedQuantityReadOnlysById, (item, value) => item.IsEstimatedQuantityReadOnly = value));
            itemIds.UnionWith(UpdateItems(message.DurationReadOnlysById, (item, value) => item.IsDurationReadOnly = value));
            itemIds.UnionWith(UpdateItems(message.EstimatedFieldsReadOnlysById, (item, value) => item.AreEstimateFieldsReadOnly = value));
            itemIds.UnionWith(UpdateItems(message.FormulaReadOnlysById, (item, value) => item.IsFormulaReadOnly = value));
            PublishItemsChanged(itemIds);
        }

        public void Handle(OverheadCostScheduleItemQuantitiesChangedMessage message)
        {
            PublishItemsChanged(UpdateItems(message.QuantitiesByItemId, (item, value) => item.Quantity = value));
        }

        /// <summary>
        /// Sent after an accepted edit, and after a refused one with the value the item still holds.
        /// </summary>
        public void Handle(OverheadCostScheduleItemEstimatedQuantitiesChangedMessage message)
        {
            // Unlike the direct handler's note, an Undo is not named here; the same update path is
            // used.
            PublishItemsChanged(UpdateItems(message.EstimatedQuantityByItemId, (item, value) => item.EstimatedQuantity = value));
        }

        public void Handle(OverheadCostScheduleItemUnitsChangedMessage message)
        {
            PublishItemsChanged(UpdateItems(message.UnitsByItemId, (item, value) => item.Unit = value));
        }

        public void Handle(OverheadCostScheduleItemDescriptionsChangedMessage message)
        {
            PublishItemsChanged(UpdateItems(message.DescriptionsByItemId, (item, value) => item.Description = value));
        }

        public void Handle(OverheadCostScheduleItemNumbersChangedMessage message)
        {
            PublishItemsChanged(UpdateItems(message.ItemNumbersByItemId, (item, value) => item.ItemNumber = value));
        }

        public void Handle(OverheadCostScheduleItemItemTypesChangedMessage message)
        {
            PublishItemsChanged(UpdateItems(message.ItemTypesById, (item, value) => item.ItemType = value));
        }

        public void Handle(OverheadCostScheduleItemModesChangedMessage message)
        {
            PublishItemsChanged(UpdateItems(message.ModesById, (item, value) => item.Mode = value));
        }

        public void Handle(OverheadCostScheduleItemItemStatesChangedMessage message)
        {
            PublishItemsChanged(UpdateItems(message.ItemStatesById, (item, value) => item.ItemState = value));
        }

        public void Handle(OverheadCostScheduleItemExcludedFromProjectsChangedMessage message)
        {
            PublishItemsChanged(UpdateItems(message.ExcludedValuesByItemId, (item, value) => item.ExcludedFromProject = value));
        }

        public void Handle(OverheadCostScheduleItemSpecificMarginValuesChangedMessage message)
        {
            // Margin value and type are separate messages, so between them an item pairs the new
            // value with the old type.
            PublishItemsChanged(UpdateItems(message.SpecificMarginValuesByItemId, (item, value) => item.MarginValue = value));
        }

        public void Handle(OverheadCostScheduleItemSpecificMarginTypesChangedMessage message)
        {
            PublishItemsChanged(UpdateItems(message.SpecificMarginTypesByItemId, (item, value) => item.MarginType = value));
        }

        public void Handle(OverheadCostScheduleItemDurationsChangedMessage message)
        {
            // Duration and duration type are likewise applied by separate handlers.
            PublishItemsChanged(UpdateItems(message.DurationsByItemId, (item, value) => item.Duration = value));
        }

        public void Handle(OverheadCostScheduleItemDurationTypesChangedMessage message)
        {
            PublishItemsChanged(UpdateItems(message.DurationTypesByItemId, (item, value) => item.DurationType = value));
        }

        public void Handle(OverheadCostScheduleItemItemWeightingsChangedMessage message)
        {
            PublishItemsChanged(UpdateItems(message.ItemWeightingsByItemId, (item, value) => item.ItemWeighting = value));
            // Sent even when no item changed, using the message type shared with the direct
            // provider.
            ClientEventBroker.PublishClientMessage(new CostScheduleItemWeightingsUpdatedClientMessage());
        }

        public void Handle(OverheadCostScheduleItemTotalPercentageAllocationsChangedMessage message)
        {
            PublishItemsChanged(UpdateItems(message.TotalAllocationsByItemId, (item, value) => item.TotalPercentageAllocated = value));
        }

        public void Handle(OverheadCostScheduleItemIsEligibleForProrataChangedMessage message)
        {
            PublishItemsChanged(UpdateItems(message.EligibleForProRataByItemId, (item, value) => item.IsEligibleForProrata = value));
        }

        public void Handle(OverheadCostScheduleItemIsQuotedChangedMessage message)
        {
            PublishItemsChanged(UpdateItems(message.IsQuotedByItemId, (item, value) => item.IsQuoted = value));
        }

        public void Handle(OverheadCostScheduleItemBoldsChangedMessage message)
        {
            PublishItemsChanged(UpdateItems(message.BoldsById, (item, value) => item.Bold = value));
        }

        public void Handle(OverheadCostScheduleItemItalicsChangedMessage message)
        {
            PublishItemsChanged(UpdateItems(message.ItalicsById, (item, value) => item.Italics = value));
        }

        public void Handle(OverheadCostScheduleItemUnderlinesChangedMessage message)
        {
            PublishItemsChanged(UpdateItems(message.UnderlinesById, (item, value) => item.Underline = value));
        }

        public void Handle(OverheadCostScheduleItemPageBreaksChangedMessage message)
        {
            // The flag is stored on the item's HasPreceedingPageBreak property.
            PublishItemsChanged(UpdateItems(message.PageBreaksById, (item, value) => item.HasPreceedingPageBreak = value));
        }

        public void Handle(OverheadCostScheduleItemHighlightsChangedMessage message)
        {
            // Highlights are the last overhead property handled; provisional sums, hidden flags
            // and matrix identifiers have no overhead handler.
            PublishItemsChanged(UpdateItems(message.HighlightsById, (item, value) => item.Highlight = value));
        }
    }
}
