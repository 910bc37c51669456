/*
 * Drives drag and drop on one grid through mouse and drag events. A left press records a start
 * point, and a move past the system drag distance starts a blocking DoDragDrop with the data the
 * subclass returns. Every drag over and drop builds a fresh context from the row under the mouse.
 * CanDrop then checks access, the target and each matching validation, filling the context's hint
 * texts. Drag over sets the effects and shows those texts in an adorner, while drop calls DoDrop
 * only when CanDrop passes. Each handler returns an empty IResult sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Autofac.Features.Metadata;
using Caliburn.Micro;
using DevExpress.Xpf.Grid;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.Features.DragAndDrop
{
    /// <summary>
    /// Drag and drop on a grid whose rows are <typeparamref name="T"/>: starts a drag with the data
    /// the subclass gives, and on drag over and drop finds the row under the mouse, runs the drop
    /// validations that apply to the dragged data, shows a hint beside the row and hands the drop to
    /// the subclass, which picks a strategy with SelectStrategyAndExecute. The privileges named by
    /// the subclass's [Privilege] attributes must be granted for the current project.
    /// </summary>
    public abstract class DragDropManager<T> : IDragDropManager where T : ValidatedModelBase
    {
        private readonly ISecurityProvider _securityProvider;
        /// <summary>
        /// Filtered only in SelectStrategyAndExecute. Where the metadata's DragDropDataType is
        /// null, the strategy class's DragDropStrategy type argument is used instead.
        /// </summary>
        private readonly IEnumerable<Meta<IDragDropStrategy, IDragDropMetadata>> _dragDropStrategies;
        /// <summary>
        /// Filtered in CanDrop by the formats present in the dragged data and by row type.
        /// </summary>
        private readonly IEnumerable<Meta<IDropValidation, IDropValidationMetadata>> _dropValidations;

        /// <summary>
        /// Grid-relative point where the left button went down. Null means no drag can start, and
        /// it is cleared once the threshold is passed, so one press starts at most one drag.
        /// </summary>
        private Point? _dragStartPoint;
        /// <summary>
        /// True while the blocking DoDragDrop call runs, so mouse moves raised during it start no
        /// second drag.
        /// </summary>
        private bool _isDragging;
        /// <summary>
        /// The hint currently shown and the layer it was added to, kept so RemoveAdorner takes it
        /// off that same layer.
        /// </summary>
        private Adorner _adorner;
        private AdornerLayer _adornerLayer;

        protected DragDropManager(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IEnumerable<Meta<IDragDropStrategy, IDragDropMetadata>> dragDropStrategies,
            IEnumerable<Meta<IDropValidation, IDropValidationMetadata>> dropValidations, ICurrentProject currentProject)
        {
            ClientEventBroker = clientEventBroker;
            _securityProvider = securityProvider;
            _dragDropStrategies = dragDropStrategies;
            _dropValidations = dropValidations;
            CurrentProject = currentProject;
        }

        protected IClientEventBroker ClientEventBroker { get; }

        protected ICurrentProject CurrentProject { get; }

        public IHaveAGrid View { get; set; }

        /// <summary>
        /// Guid.Empty until SetLockScope is called.
        /// </summary>
        public Guid LockScope { get; private set; }

        public void SetLockScope(Guid lockScope) => LockScope = lockScope;

        /// <summary>
        /// The data put on the data object when a drag starts from this grid (its type is the format).
        /// </summary>
        protected abstract object GetDataForDragDrop();

        /// <summary>
        /// itemControl is null when no row is under the mouse.
        /// </summary>
        protected abstract DropPosition GetDropPosition(FrameworkElement itemControl, Point mousePoint);

        /// <summary>
        /// canDropHere is the result of CanDrop for the same context. The returned effects are set
        /// on the drag over event.
        /// </summary>
        protected abstract DragDropEffects GetCurrentDragDropEffectForLocation(DragDropContext<T> context, bool canDropHere);

        /// <summary>
        /// Checks the row under the mouse and sets the context's DropTarget text.
        /// </summary>
        protected abstract bool ValidateDropTarget(DragDropContext<T> context);

        /// <summary>
        /// Asked only after the access check, once the mouse has passed the drag threshold.
        /// </summary>
        protected abstract bool CanDragFromHere();

        /// <summary>
        /// Called from OnPreviewDrop only after CanDrop has passed for this context.
        /// </summary>
        protected abstract void DoDrop(DragDropContext<T> context);

        public IEnumerable<IResult> OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            // Only a left press over an attached grid arms a drag. Any other press clears the
            // start point.
            _dragStartPoint = e.ChangedButton == MouseButton.Left && View?.Grid != null ? e.GetPosition(View.Grid) : null;
            return Enumerable.Empty<IResult>();
        }

        public IEnumerable<IResult> OnPreviewMouseMove(MouseEventArgs e)
        {
            if (e.LeftButton != MouseButtonState.Pressed)
            {
                // Button released, so a later move cannot start a drag from a stale point.
                _dragStartPoint = null;
            }

            return Enumerable.Empty<IResult>();
        }

        public IEnumerable<IResult> OnMouseMove(MouseEventArgs e)
        {
            if (_isDragging || _dragStartPoint == null || View?.Grid == null || e.LeftButton != MouseButtonState.Pressed)
            {
                return Enumerable.Empty<IResult>();
            }

            var offset = e.GetPosition(View.Grid) - _dragStartPoint.Value;
            // If both minimum distances were 4, a move of (3, -2) returns here, while (5, 0)
            // starts the drag, because reaching either axis is enough.
            if (Math.Abs(offset.X) < SystemParameters.MinimumHorizontalDragDistance &&
                Math.Abs(offset.Y) < SystemParameters.MinimumVerticalDragDistance)
            {
                return Enumerable.Empty<IResult>();
            }

            // Cleared before the checks, so a refused drag is not retried on every later move of
            // the same press.
            _dragStartPoint = null;
            if (!HasAccess() || !CanDragFromHere())
            {
                return Enumerable.Empty<IResult>();
            }

            var data = GetDataForDragDrop();
            if (data == null)
            {
                return Enumerable.Empty<IResult>();
            }

            _isDragging = true;
            try
            {
                // The data object's format is the data's runtime type. CanDrop tests each
                // validation's SourceType against it through GetDataPresent.
                DragDrop.DoDragDrop(View.Grid, new DataObject(data.GetType(), data), DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Link);
            }
            finally
            {
                // Reset even if a drop handler throws, and any hint left by the last drag over is
                // removed.
                _isDragging = false;
                RemoveAdorner();
            }

            return Enumerable.Empty<IResult>();
        }

        public IEnumerable<IResult> OnPreviewDrop(DragEventArgs e)
        {
            // The hint goes before anything else, so it does not stay behind if the drop is
            // refused or DoDrop throws.
            RemoveAdorner();
            var context = CreateContext(e, out _);
            if (context != null && CanDrop(context))
            {
                DoDrop(context);
            }

            // Marked handled even when no drop ran.
            e.Handled = true;
            return Enumerable.Empty<IResult>();
        }

        public IEnumerable<IResult> OnDragOver(DragEventArgs e)
        {
            var context = CreateContext(e, out var itemControl);
            if (context == null)
            {
                // No grid is attached, so nothing can be dropped and any hint goes.
                e.Effects = DragDropEffects.None;
                RemoveAdorner();
            }
            else
            {
                // CanDrop fills the context's operation and fail reason texts that ShowAdorner
                // then displays.
                var canDrop = CanDrop(context);
                e.Effects = GetCurrentDragDropEffectForLocation(context, canDrop);
                // Over no row, the hint anchors to the grid itself.
                ShowAdorner(itemControl ?? View.Grid, context);
            }

            e.Handled = true;
            return Enumerable.Empty<IResult>();
        }

        public IEnumerable<IResult> OnDragLeave(DragEventArgs e)
        {
            RemoveAdorner();
            return Enumerable.Empty<IResult>();
        }

        public IEnumerable<IResult> OnGiveFeedback(GiveFeedbackEventArgs e)
        {
            e.UseDefaultCursors = true;
            e.Handled = true;
            return Enumerable.Empty<IResult>();
        }

        /// <summary>
        /// Runs the strategies registered for the format, the drop data type and the operation (a
        /// strategy registered with Unspecified takes any operation): the first one only, or all
        /// of them when executeAllMatching is set. Returns whether any ran.
        /// </summary>
        protected bool SelectStrategyAndExecute(Guid lockScope, object dropData, DragDropDataFormats format, Type dropDataType,
            DropOperation dropOperation, bool executeAllMatching)
        {
            // For example, a drop with format F, DropData<Row, X> and Move matches a strategy
            // registered (F, Unspecified) that derives from DragDropStrategy<DropData<Row, X>>. A
            // strategy registered (F, Copy) does not match.
            var strategies = _dragDropStrategies
                .Where(s => s.Metadata.Format == format)
                .Where(s => (s.Metadata.DragDropDataType ?? DragDropStrategy<object>.GetDropDataType(s.Value.GetType())) == dropDataType)
                .Where(s => s.Metadata.DropOperation == dropOperation || s.Metadata.DropOperation == DropOperation.Unspecified)
                .Select(s => s.Value)
                .ToList();

            // Without executeAllMatching, only the first match in the enumerable's order runs.
            foreach (var strategy in executeAllMatching ? strategies : strategies.Take(1))
            {
                strategy.Execute(lockScope, dropData);
            }

            // True when any strategy matched, even if only one of them ran.
            return strategies.Count > 0;
        }

        private DragDropContext<T> CreateContext(DragEventArgs e, out FrameworkElement itemControl)
        {
            itemControl = null;
            // With no grid there is no context, and both callers treat that as nothing to drop.
            if (View?.Grid == null)
            {
                return null;
            }

            var mousePoint = e.GetPosition(View.Grid);
            // target stays null when no row is under the mouse.
            itemControl = FindRowElement(mousePoint, out var target);

            var context = new DragDropContext<T>(e.Data, e.KeyStates)
            {
                View = View,
                CurrentProjectId = CurrentProject?.Id,
                Target = target
            };
            context.DropPosition = GetDropPosition(itemControl, mousePoint);
            return context;
        }

        private bool CanDrop(DragDropContext<T> context)
        {
            // Checked on every drag over and drop, before the target and validations are
            // consulted.
            if (!HasAccess())
            {
                context.DropOperation = DragDropCommonResources.DropNotPossibleDropOperation;
                context.FailReason = DragDropCommonResources.NoAccessFailReason;
                return false;
            }

            // ValidateDropTarget sets its own fail texts.
            if (!ValidateDropTarget(context))
            {
                return false;
            }

            // Every validation registered for a format present in the dragged data (and for this
            // row type) must pass.
            var validations = _dropValidations
                .Where(v => v.Metadata.SourceType != null && context.Data.GetDataPresent(v.Metadata.SourceType))
                .Where(v => (v.Metadata.TargetType ?? GetValidatedType(v.Value.GetType())) == typeof(T))
                .Select(v => v.Value);

            // All stops at the first failing validation, so later ones neither run nor overwrite
            // its fail texts. With no matching validation the drop is allowed.
            return validations.All(v => v.Validate(context));
        }

        private static Type GetValidatedType(Type validationType)
        {
            // Walks up the base types to DropValidationBase<X> and returns X. A validation not
            // derived from it gives null, so without a TargetType it applies to no grid.
            for (var type = validationType; type != null; type = type.BaseType)
            {
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(DropValidationBase<>))
                {
                    return type.GetGenericArguments()[0];
                }
            }

            return null;
        }

        private bool HasAccess()
        {
            // Every type of every [Privilege] attribute on the concrete manager class must be
            // granted. A class with no such attribute has access.
            return GetType().GetCustomAttributes<PrivilegeAttribute>()
                .SelectMany(p => p.Types)
                .All(t => _securityProvider.HasAccessForCurrentProject(t));
        }

        /// <summary>
        /// The visual of the row under the point (the outermost element below the grid whose data
        /// is a <typeparamref name="T"/>), or null.
        /// </summary>
        private FrameworkElement FindRowElement(Point mousePoint, out T target)
        {
            target = null;
            FrameworkElement rowElement = null;
            // InputHitTest gives the innermost element under the point, and the loop walks up to
            // the grid.
            var hit = View.Grid.InputHitTest(mousePoint) as DependencyObject;
            while (hit != null && !ReferenceEquals(hit, View.Grid))
            {
                // A cell resolves to the same row through GetRow, so the walk continues past it
                // and ends at the enclosing element that still carries the row.
                if (hit is FrameworkElement element && GetRow(element.DataContext) is T row)
                {
                    target = row;
                    rowElement = element;
                }

                // Non-visual hits, such as text content elements, have no visual parent, so they
                // go up the logical tree instead of ending the walk.
                hit = hit is Visual ? VisualTreeHelper.GetParent(hit) : LogicalTreeHelper.GetParent(hit);
            }

            return rowElement;
        }

        private static object GetRow(object dataContext)
        {
            // Grid row and cell data contexts are unwrapped to their row object, and anything else
            // is tested as it is.
            return dataContext switch
            {
                RowData rowData => rowData.Row,
                GridCellData cellData => cellData.RowData?.Row,
                _ => dataContext
            };
        }

        private void ShowAdorner(FrameworkElement element, DragDropContext<T> context)
        {
            // Only one hint exists at a time, because the previous one is removed before each new
            // one.
            RemoveAdorner();
            _adornerLayer = AdornerLayer.GetAdornerLayer(element);
            // An element with no adorner layer above it shows no hint.
            if (_adornerLayer == null)
            {
                return;
            }

            var adornerContext = new AdornerContext(element, context);
            // With no fail reason the hint names the operation, source and target. With one, it
            // names the operation and the reason.
            var text = string.IsNullOrEmpty(adornerContext.FailReason)
                ? $"{adornerContext.DropOperation}: {adornerContext.SourceData} -> {adornerContext.DropTarget}"
                : $"{adornerContext.DropOperation}: {adornerContext.FailReason}";
            var hint = new ContentControl { Content = new TextBlock { Text = text, Background = SystemColors.InfoBrush, Padding = new Thickness(4, 2, 4, 2) } };
            _adorner = new ControlAdorner(element, hint, context.DropPosition);
            _adornerLayer.Add(_adorner);
        }

        private void RemoveAdorner()
        {
            if (_adorner != null)
            {
                // Removed from the layer it was added to.
                _adornerLayer?.Remove(_adorner);
            }

            // Both fields are cleared even when no layer was found, so a later call does nothing.
            _adorner = null;
            _adornerLayer = null;
        }
    }
}
