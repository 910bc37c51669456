/*
 * Handles drops onto a DevExpress grid of quotation comparison resources; dragging out of it is
 * turned off because CanDragFromHere returns false. The pointer's place within the hovered row
 * picks a drop position, which sets both the cursor effect and whether the drop inserts or merges.
 * DoDrop first asks, through the client event broker, for the grid's current items. It then checks
 * for each of three payload types, builds drop data from the target, those items and the payload,
 * and passes it to a strategy selected by data format.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using DevExpress.Xpf.Grid;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;
using Calretec.ExpertEstimation.Client.Features.DragAndDrop;
using Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct;
using Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Overhead;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.Resources.Query;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.QuotationComparisons.QuotationComparisonDetails.QuotationComparisonResources;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.ViewModels.Quotation.QuotationResources
{
    [Privilege(typeof(DragAndDropPrivilege))]
    public class QuotationComparisonResourcesDragDropManager : DragDropManager<QuotationResourceViewModel>
    {
        private readonly IResourceQueryService _resourceQueryService;
        public QuotationComparisonResourcesDragDropManager(IResourceQueryService resourceQueryService, IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IEnumerable<Autofac.Features.Metadata.Meta<IDragDropStrategy, IDragDropMetadata>> dragDropStrategies, IEnumerable<Autofac.Features.Metadata.Meta<IDropValidation, IDropValidationMetadata>> dropValidations, ICurrentProject currentProject) : base(clientEventBroker, securityProvider, dragDropStrategies, dropValidations, currentProject)
        {
            _resourceQueryService = resourceQueryService;
        }

        /// <summary>
        /// The cast throws if the grid's DataContext is of any other type, so the grid must be
        /// bound to a QuotationComparisonResourcesViewModel before any drag events arrive.
        /// </summary>
        private QuotationComparisonResourcesViewModel ViewDataContext => (QuotationComparisonResourcesViewModel)View.Grid.DataContext;

        protected override object GetDataForDragDrop()
        {
            // Cast throws if any selected row is not a ResourceModel; the service is then queried
            // by resource name only.
            var selectedResourceModels = View.Grid.SelectedItems.Cast<ResourceModel>();
            var result = _resourceQueryService.GetResourcesForClipboard(new GetResourcesForClipboardRequest()
            {
                ResourceNames = selectedResourceModels.Select(r => r.Name).ToList()
            });
            return result.ResourceClipboardModel;
        }

        protected override DropPosition GetDropPosition(FrameworkElement itemControl, System.Windows.Point mousePoint)
        {
            // An empty grid accepts a drop at the top wherever the pointer is, even when no row
            // control is under it.
            if (!ViewDataContext.Items.Any()) return DropPosition.Top;
            if (itemControl == null) return DropPosition.Invalid;
            // Row bounds are moved into grid coordinates so they can be compared with the mouse
            // point, which GetDropPosition receives relative to the grid.
            var visualBounds = itemControl.TransformToVisual(View.Grid).TransformBounds(new Rect(new System.Windows.Point(itemControl.Margin.Left, itemControl.Margin.Top), itemControl.RenderSize));
            // Edge bands: a row 30 high gives top = Y+7 and bottom = Y+30-7.5 = Y+22.5; a row 40
            // high gives Y+7 and Y+32; a row 20 high gives Y+5 and Y+15, so the middle half counts
            // as Centre.
            var top = visualBounds.Y + (visualBounds.Height >= 25 ? 7 : visualBounds.Height / 4);
            var bottom = visualBounds.Y + visualBounds.Height - (visualBounds.Height >= 32 ? 8 : visualBounds.Height / 4);

            if (mousePoint.Y > bottom)
                return DropPosition.Bottom;
            return mousePoint.Y < top ? DropPosition.Top : DropPosition.Centre;
        }

        protected override DragDropEffects GetCurrentDragDropEffectForLocation(DragDropContext<QuotationResourceViewModel> context, bool canDropHere)
        {
            if (context.DropPosition == DropPosition.Invalid || !canDropHere)
                return DragDropEffects.None;
            // Top and Bottom show Copy and Centre shows Link, matching the Insert and Merge
            // operations that DoDrop picks for the same positions.
            return context.DropPosition == DropPosition.Bottom || context.DropPosition == DropPosition.Top ? DragDropEffects.Copy : DragDropEffects.Link;
        }

        protected override bool ValidateDropTarget(DragDropContext<QuotationResourceViewModel> context)
        {
            // A null target means the drop lands on an empty grid; this method only sets the label
            // and never rejects a target.
            context.DropTarget = context.Target != null ? "Line# : {0} - {1}".FormatWith(context.Target.LineNumber, context.Target.ResourceName) : "Empty Quotation Comparison";
            return true;
        }

        protected override bool CanDragFromHere() => false;

        protected override void DoDrop(DragDropContext<QuotationResourceViewModel> context)
        {
            // The request fills AllItems with the grid's current items, which every branch below
            // passes to DragDropDataBuilder, so it must be published before any data is built.
            var getPrerequisitesRequest = new GetPasteBuilderPrerequisitesClientRequest<QuotationResourceViewModel>(LockScope);
            ClientEventBroker.PublishClientRequest(getPrerequisitesRequest, true);
            var operation = context.DropPosition == DropPosition.Centre ? DropOperation.Merge : DropOperation.Insert;

            // The three format checks are separate ifs, so data carrying several formats runs each
            // matching branch; a failed cast or a project with no Id returns at once and skips the
            // later branches.
            if (context.Data.GetDataPresent(typeof(ResourceScheduleClipboardModel)))
            {
                var resourceDragged = context.Data.GetData(typeof(ResourceScheduleClipboardModel)) as ResourceScheduleClipboardModel;
                if (resourceDragged == null || !CurrentProject.Id.HasValue) return;

                var dropData = DragDropDataBuilder.Build(context.Target, getPrerequisitesRequest.AllItems.ToArray(), resourceDragged,
                    DragDropDataFormats.CurrentProjectResource, context.DropPosition);

                // The strategy is chosen from the format and the concrete DropData type, so each
                // payload branch must pass the type that matches its builder call.
                SelectStrategyAndExecute(LockScope, dropData, dropData.Format, typeof(DropData<QuotationResourceViewModel, ResourceScheduleClipboardModel>), operation, false);
            }

            if (context.Data.GetDataPresent(typeof(DirectCostScheduleDragDropData)))
            {
                var directCostScheduleDraggedItem = context.Data.GetData(typeof(DirectCostScheduleDragDropData)) as DirectCostScheduleDragDropData;
                if (directCostScheduleDraggedItem == null || !CurrentProject.Id.HasValue) return;

                var dropData = DragDropDataBuilder.Build(context.Target, getPrerequisitesRequest.AllItems.ToArray(), directCostScheduleDraggedItem,
                    DragDropDataFormats.DirectCostScheduleItem, context.DropPosition);

                SelectStrategyAndExecute(LockScope, dropData, dropData.Format, typeof(DropData<QuotationResourceViewModel, DirectCostScheduleDragDropData>), operation, false);
            }
            if (context.Data.GetDataPresent(typeof(OverheadCostScheduleDragDropData)))
            {
                var overheadCostScheduleDraggedItem = context.Data.GetData(typeof(OverheadCostScheduleDragDropData)) as OverheadCostScheduleDragDropData;
                if (overheadCostScheduleDraggedItem == null || !CurrentProject.Id.HasValue) return;

                var dropData = DragDropDataBuilder.Build(context.Target, getPrerequisitesRequest.AllItems.ToArray(), overheadCostScheduleDraggedItem,
                    DragDropDataFormats.OverheadCostScheduleItem, context.DropPosition);

                SelectStrategyAndExecute(LockScope, dropData, dropData.Format, typeof(DropData<QuotationResourceViewModel, OverheadCostScheduleDragDropData>), operation, false);
            }
        }
    }
}
