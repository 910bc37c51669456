/*
 * Works out, while something is dragged over the cost estimate grid, where a drop would land and
 * which cursor effect to show, and on drop turns a resource schedule clipboard model into drop
 * data for the strategy registered for it. The lines are asked for anew through a client request
 * on the broker each time they are needed, so position and drop both see the lines as the screen
 * under the same lock scope holds them. GetCurrentDragDropEffectForLocation and DoDrop both read
 * the position already stored on the context, and both make the same choice from Centre.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Autofac.Features.Metadata;
using Calretec.ExpertEstimation.Client.Features.DragAndDrop;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates
{
    /// <summary>
    /// Drag and drop on a cost estimate grid: resources dragged in from the current project are
    /// dropped onto the estimate's lines (Top/Bottom insert new lines, Centre merges into the
    /// line) by the drag-drop strategy registered for that data. Lines are not dragged out.
    /// </summary>
    public class CostEstimateDragDropManager : DragDropManager<CostEstimateLineViewModel>
    {
        public CostEstimateDragDropManager(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IEnumerable<Meta<IDragDropStrategy, IDragDropMetadata>> dragDropStrategies,
            IEnumerable<Meta<IDropValidation, IDropValidationMetadata>> dropValidations, ICurrentProject currentProject)
            : base(clientEventBroker, securityProvider, dragDropStrategies, dropValidations, currentProject)
        {
        }

        protected override object GetDataForDragDrop() => null;

        protected override bool CanDragFromHere() => false;

        private CostEstimateLineViewModel[] GetLines()
        {
            // Whichever handler holds this lock scope fills Items.
            var request = new CostEstimateLinesClientRequest(LockScope);
            ClientEventBroker.PublishClientRequest(request, true);
            // A null Items gives an empty array. Sorting by LineNumber hands the drop data builder
            // the lines in grid order.
            return (request.Items ?? Enumerable.Empty<CostEstimateLineViewModel>()).OrderBy(l => l.LineNumber).ToArray();
        }

        protected override DropPosition GetDropPosition(FrameworkElement itemControl, Point mousePoint)
        {
            // An empty estimate takes the drop at its top.
            if (!GetLines().Any()) return DropPosition.Top;
            // There are lines, but the pointer is not over a row.
            if (itemControl == null) return DropPosition.Invalid;

            // The row's bounds, offset by its margin and taken into View.Grid's coordinates, which
            // is where mousePoint is compared below.
            var visualBounds = itemControl.TransformToVisual(View.Grid).TransformBounds(new Rect(new Point(itemControl.Margin.Left, itemControl.Margin.Top), itemControl.RenderSize));
            // The top and bottom quarters of a row (at most 7 px) insert; the middle merges.
            var band = Math.Min(7, visualBounds.Height / 4);
            // Row height 20 gives band = min(7, 5) = 5: Y past 15 from the row's top is Bottom,
            // under 5 is Top, anything between is Centre. A 40 px row gives band 7.
            if (mousePoint.Y > visualBounds.Y + visualBounds.Height - band)
                return DropPosition.Bottom;
            return mousePoint.Y < visualBounds.Y + band ? DropPosition.Top : DropPosition.Centre;
        }

        protected override DragDropEffects GetCurrentDragDropEffectForLocation(DragDropContext<CostEstimateLineViewModel> context, bool canDropHere)
        {
            if (context.DropPosition == DropPosition.Invalid || !canDropHere)
                return DragDropEffects.None;
            // Centre shows Link, the merge DoDrop will do; Top and Bottom show Copy, an insert.
            return context.DropPosition == DropPosition.Centre ? DragDropEffects.Link : DragDropEffects.Copy;
        }

        protected override bool ValidateDropTarget(DragDropContext<CostEstimateLineViewModel> context)
        {
            // Target is null when the drop goes into an empty estimate.
            context.DropTarget = context.Target != null
                ? "Line# : {0} - {1}".FormatWith(context.Target.LineNumber, context.Target.Description)
                : "Empty Cost Estimate";
            // Only resource schedule clipboard data is accepted.
            return context.Data.GetDataPresent(typeof(ResourceScheduleClipboardModel));
        }

        protected override void DoDrop(DragDropContext<CostEstimateLineViewModel> context)
        {
            // The format is checked again here, and any other data is ignored.
            if (!context.Data.GetDataPresent(typeof(ResourceScheduleClipboardModel)))
            {
                return;
            }

            var resourceDragged = context.Data.GetData(typeof(ResourceScheduleClipboardModel)) as ResourceScheduleClipboardModel;
            // Without a current project id nothing is dropped.
            if (resourceDragged == null || !CurrentProject.Id.HasValue) return;

            var operation = context.DropPosition == DropPosition.Centre ? DropOperation.Merge : DropOperation.Insert;
            // The builder gets the target line, all lines in order, the dragged resource and the
            // position.
            var dropData = DragDropDataBuilder.Build(context.Target, GetLines(), resourceDragged,
                DragDropDataFormats.CurrentProjectResource, context.DropPosition);

            SelectStrategyAndExecute(LockScope, dropData, dropData.Format,
                typeof(DropData<CostEstimateLineViewModel, ResourceScheduleClipboardModel>), operation, false);
        }
    }
}
