/*
 * Three undoable formatting changes for calculation sheet lines: italics, underline and highlight.
 * Each one takes a map from line to new value. Each builds its inverse through an injected
 * factory, using the values the lines hold at the moment the inverse is built. Running an inverse
 * restores those values and returns a further inverse that reapplies them. Italics and underline
 * plug into FormattingOperationBase through MakeChange and GetUndoableOperation. Highlight does
 * the whole change in OnExecute and then announces it with a formatting message for its lock
 * scope.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;

namespace Calretec.ExpertEstimation.Client.ViewModels.Metrics.CalculationSheet.Operations
{
    /// <summary>
    /// Sets italics on each given line to the value it maps to; the inverse sets the old values.
    /// </summary>
    public class SetLineItalicsOperation : FormattingOperationBase
    {
        /// <summary>
        /// Creates the inverse, so the inverse shares the lock scope of the operation that built
        /// it.
        /// </summary>
        private readonly Factory _factory;

        public SetLineItalicsOperation(IClientEventBroker clientEventBroker, Factory factory, Guid lockScope,
            IReadOnlyDictionary<MetricCalculationSheetLineViewModel, bool> items)
            : base(items, clientEventBroker, lockScope)
        {
            _factory = factory;
        }

        /// <summary>
        /// Reads IsItalics from each line at call time, so it holds the old values only if it is
        /// taken before MakeChange runs. ToDictionary builds a new map, so the inverse does not
        /// share Items.
        /// </summary>
        protected override IReversibleOperation GetUndoableOperation() =>
            _factory(LockScope, new ReadOnlyDictionary<MetricCalculationSheetLineViewModel, bool>(Items.Keys.ToDictionary(l => l, l => l.IsItalics)));

        protected override void MakeChange()
        {
            foreach (var item in Items)
            {
                // Lines are set one at a time in dictionary order. Each line is a key at most
                // once, so no line is set twice in one run.
                item.Key.IsItalics = item.Value;
            }
        }

        public delegate SetLineItalicsOperation Factory(Guid lockScope, IReadOnlyDictionary<MetricCalculationSheetLineViewModel, bool> items);
    }

    /// <summary>
    /// Sets underline on each given line to the value it maps to; the inverse sets the old values.
    /// </summary>
    public class SetLineUnderlinedOperation : FormattingOperationBase
    {
        private readonly Factory _factory;

        public SetLineUnderlinedOperation(IClientEventBroker clientEventBroker, Factory factory, Guid lockScope,
            IReadOnlyDictionary<MetricCalculationSheetLineViewModel, bool> items)
            : base(items, clientEventBroker, lockScope)
        {
            _factory = factory;
        }

        /// <summary>
        /// Same pattern as italics: the inverse maps each line to its IsUnderlined value at call
        /// time.
        /// </summary>
        protected override IReversibleOperation GetUndoableOperation() =>
            _factory(LockScope, new ReadOnlyDictionary<MetricCalculationSheetLineViewModel, bool>(Items.Keys.ToDictionary(l => l, l => l.IsUnderlined)));

        protected override void MakeChange()
        {
            foreach (var item in Items)
            {
                item.Key.IsUnderlined = item.Value;
            }
        }

        public delegate SetLineUnderlinedOperation Factory(Guid lockScope, IReadOnlyDictionary<MetricCalculationSheetLineViewModel, bool> items);
    }

    /// <summary>
    /// Sets the highlight colour of each given line (null removes it); the inverse sets the old
    /// colours.
    /// </summary>
    public class SetLineHighlightOperation : MetricsCalculationSheetReversibleOperation
    {
        private readonly Factory _factory;
        /// <summary>
        /// Maps each line to the colour it gets; a null colour removes the highlight.
        /// </summary>
        private readonly IReadOnlyDictionary<MetricCalculationSheetLineViewModel, Color?> _items;

        public SetLineHighlightOperation(IClientEventBroker clientEventBroker, Factory factory, Guid lockScope,
            Dictionary<MetricCalculationSheetLineViewModel, Color?> items)
            : base(clientEventBroker, lockScope)
        {
            _factory = factory;
            // A null map becomes empty. Executing then changes no line, but it still publishes the
            // formatting message and returns an empty inverse.
            _items = items ?? new Dictionary<MetricCalculationSheetLineViewModel, Color?>();
        }

        public override ReversibleOperationResult OnExecute()
        {
            // Old colours are read before any line is touched. Reading them after the loop would
            // hand the inverse the new colours, and undo would do nothing.
            var oldValues = _items.Keys.ToDictionary(l => l, l => l.Highlight);
            foreach (var item in _items)
            {
                item.Key.Highlight = item.Value;
            }

            // Sent once, after all lines are set rather than per line, and tagged with this
            // sheet's lock scope.
            ClientEventBroker.PublishClientMessage(new FormattingUpdatedClientMessage(LockScope));
            // Example: a yellow line set to null gives an inverse mapping that line to yellow.
            // Running the inverse restores yellow and returns an inverse back to null.
            return new ReversibleOperationResult(_factory(LockScope, oldValues));
        }

        public delegate SetLineHighlightOperation Factory(Guid lockScope, Dictionary<MetricCalculationSheetLineViewModel, Color?> items);
    }
}
