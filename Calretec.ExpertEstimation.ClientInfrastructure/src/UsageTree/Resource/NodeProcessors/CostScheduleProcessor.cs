using System;
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources.ResourceUsages;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Utils;

namespace Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.Resource.NodeProcessors
{
    /// <summary>
    /// Processing of cost schedules for a resource.
    /// </summary>
    public abstract class CostScheduleProcessor : IResourceUsageTopLevelNodeProcessor, IResourceTreeTopLevelNodeProcessor, IResourceAssigmentTopLevelNodeProcessor
    {
        private readonly ICostScheduleItemProcessor _costScheduleItemProcessor;

        protected CostScheduleProcessor(ICostScheduleItemProcessor costScheduleItemProcessor)
        {
            _costScheduleItemProcessor = costScheduleItemProcessor;
        }

        /// <summary>
        /// Label passed to each item node to name the schedule type it belongs to.
        /// </summary>
        protected abstract string ScheduleTypeName { get; }
        protected abstract UsageTreeNodeType NodeType { get; }
        protected abstract ICostScheduleItemDataModel[] GetAllItems(IResourceUsageTreeContext context);
        protected abstract IAmAResourceUsageTreeNode CreateParentScheduleNode(IResourceUsageTreeContext context, Guid parentNodeId);



        /// <summary>
        /// Builds the schedule node for the target resource's usages and sums the children's
        /// cumulative quantities into it.
        /// </summary>
        public TreeNodeModel<IAmAResourceUsageTreeNode> GetUsages(IResourceUsageTreeContext context, Guid parentNodeId)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            var scheduleItems = GetAllItems(context);

            // Items that are rate-only, assembly items or excluded from the project, plus all
            // their descendants, are computed from the full schedule before filtering, so a
            // descendant is caught even if it does not use the target resource itself.
            var ineligibleItemIds = BuildEffectivelyExcludedItemOrRateOnlyItems(scheduleItems).ToHashSet();

            //get all node models nodes that are using this resource. start at any node when node type is root node
            var finalNodes = scheduleItems.Where(i => i.ResourceUsage != null &&
                                                      i.ResourceUsage.ResourceQuantities.ContainsKey(context.TargetResourceId) &&
                                                      !i.IsNonContributingFormula).ToArray();

            var viewModelParent =
                new TreeNodeModel<IAmAResourceUsageTreeNode>(CreateParentScheduleNode(context, parentNodeId));

            // Only items that use the target resource reach the item processor, and ineligible
            // ones are removed entirely rather than passed with a flag.
            var directSchedulesChildModels = ProcessItemNodeResourceUsage(finalNodes, context,
                viewModelParent.Model.Id, ScheduleTypeName, NodeType, ineligibleItemIds);

            viewModelParent.ChildNodes.AddRange(directSchedulesChildModels);

            // Nodes without a cumulative quantity are skipped, so the parent total is the sum of
            // the child quantities that exist; for example, children with 2, null and 3 give 5.
            viewModelParent.Model.AccumulateQuantity(
                directSchedulesChildModels.SumNonNullValues(i => i?.Model?.CumulativeTotalQuantity));

            return viewModelParent;
        }

        public TreeNodeModel<IAmAResourceUsageTreeNode> GetAssignments(IResourceUsageTreeContext context,
            Guid parentNodeId)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            var scheduleItems = GetAllItems(context);

            var ineligibleItemIds = BuildEffectivelyExcludedItemOrRateOnlyItems(scheduleItems).ToHashSet();

            var viewModelParent =
               new TreeNodeModel<IAmAResourceUsageTreeNode>(CreateParentScheduleNode(context, parentNodeId));

            // Unlike usages, every item is passed through here; ineligibility only switches off
            // its quantity contribution, so an ineligible item can still appear in the assignment
            // tree.
            var directSchedulesChildModels =
                ProcessItemNodeResourceAssigments(scheduleItems, context, viewModelParent.Model.Id,
                    ScheduleTypeName, NodeType, ineligibleItemIds);

            viewModelParent.ChildNodes.AddRange(directSchedulesChildModels);

            viewModelParent.Model.AccumulateQuantity(
                directSchedulesChildModels.SumNonNullValues(i => i?.Model?.CumulativeTotalQuantity));

            return viewModelParent;
        }

        private IEnumerable<TreeNodeModel<IAmAResourceUsageTreeNode>> ProcessItemNodeResourceUsage(
                ICostScheduleItemDataModel[] itemsUsingResource, IResourceUsageTreeContext context,
                Guid parentNodeId, string scheduleTypeName, UsageTreeNodeType nodeType,
                HashSet<Guid> ineligibleItemIds)
        {
            // Never null from the callers shown, since GetAllItems results are filtered into an
            // array first; the null return only covers direct misuse.
            if (itemsUsingResource == null)
            {
                return null;
            }

            return itemsUsingResource
                .Where(itemModel => !ineligibleItemIds.Contains(itemModel.Id))
                .Select(itemModel => _costScheduleItemProcessor.GetUsages(context,
                    parentNodeId, scheduleTypeName, itemModel, nodeType, true))
                .WithoutNullElements()
                .ToArray();
        }

        private IEnumerable<TreeNodeModel<IAmAResourceUsageTreeNode>> ProcessItemNodeResourceAssigments(
            ICostScheduleItemDataModel[] scheduleItems, IResourceUsageTreeContext context,
            Guid parentNodeId, string scheduleTypeName, UsageTreeNodeType nodeType,
            HashSet<Guid> ineligibleItemIds)
        {
            // A null item list from GetAllItems yields null here, and AddRange would then throw on
            // it.
            if (scheduleItems == null)
            {
                return null;
            }
            return scheduleItems.Select(itemModel => _costScheduleItemProcessor.GetAssignments(context,
                    parentNodeId, scheduleTypeName, itemModel, nodeType,
                    !ineligibleItemIds.Contains(itemModel.Id)))
                .WithoutNullElements()
                .ToArray();
        }

        /// <summary>
        /// Checks these  three  requirements for every cost schedule item (including item that are not assigned to any project) in all (project|workpackage|estimate) cost schedules.
        /// When all requirements are met then the item usage value will be contributed in the accumulated quantity of its parent item. otherwise, it will be ignore in the
        /// accumulation.
        /// Requirements:
        /// -1.) Do not include item with rate only or assembly item in the resource forecast as a contributing quantity
        /// for items using the targetResource. (         CostScheduleItemMode != Constituent --------- Easily understand: (if this  is a Assembly Item, this property is always  CostScheduleItemMode == Constituent )
        /// /// -2.) Do not include item when	ChildItemModel.ItemType!= ItemType.CostEstimate And ExcludedFromProject（In Project=true）
        ///            - according PMN-3721  item with IN WORK PACKAGE checkbox checked should be Included in the resource forecast calculation.
        ///              item with rate only or item checked as excluded from project.(  CostScheduleItemMode != Constituent)
        /// /// -3.) If item is eligibility as contributing quantity we still have examine recursively the IN WORK PACKAGE setting of the child nodes of that item
        ///******************************
        /// Restriction of On Work package Plan property
        /// -It is not necessary to indicate that an item is Non-Contributing when it is Ex Work Package
        /// because it has a percent of 0 from its parent item which is inside a work package
        /// </summary>
        /// <param name="items">List of cost schedule items</param>
        /// <returns>List of all cost schedule item id that are non-contributing</returns>
        private List<Guid> BuildEffectivelyExcludedItemOrRateOnlyItems(
            IEnumerable<ICostScheduleItemDataModel> items)
        {
            //I use a finder helper class that will be used to find child item ids.
            var helper = new Finder<ICostScheduleItemDataModel>();

            //First select all the ids of the item that will be "excluded" that is an item with rate only or an assembly
            //item.
            //PMN-5710 proceed to items that are not Non contributing items (intentionally excluded for forecasting
            // by the user (when in a forecasting mode) for example
            var validItemForExclusionIds =
                    items.Where(i => !i.IsNonContributingFormula &&
                                     i.Mode != CostScheduleItemMode.TextOnly &&
                                     (i.ItemType == CostScheduleItemType.RateOnly ||
                                      i.ExcludedFromProject))
                         .Select(i => i.Id);

            // Seeded with the excluded ids themselves, so an excluded item is dropped even when it
            // has no descendants; the descendants of each are appended below.
            var eligibilityOrDirectProgressingItemOrRateOnlyItemIds = new List<Guid>(validItemForExclusionIds);

            //Then for each of item with rate only or an assembly item and for each of its invalid child item
            //we accumulate its id to the resultant list.
            validItemForExclusionIds
                .ForEach(id =>
                     {
                         // An item can be reached twice, once as an excluded item and once as a
                         // descendant of another excluded one, so the list may hold duplicates;
                         // callers turn it into a HashSet, which absorbs them.
                         eligibilityOrDirectProgressingItemOrRateOnlyItemIds.AddRange(
                             helper.GetDescendantsIds(id, items));
                     });

            return eligibilityOrDirectProgressingItemOrRateOnlyItemIds;
        }
    }
}
