/*
 * Applies one formatting property to a set of lines, each with its own new value, and builds an
 * inverse that restores the values the lines had before. The generic base does the whole sequence:
 * read the old values, write the new ones, raise a property change per line, publish one
 * formatting message for the lock scope, and return the inverse. The four sealed-in-practice
 * subclasses only say which property is read and written, what name is notified and how the
 * inverse is created through their own factory. Because the inverse is built the same way, undoing
 * returns an operation that redoes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations
{
    /// <summary>
    /// Sets one formatting value (bold, italics, underline, highlight) on each given line; the
    /// inverse puts each line's old value back. Listeners in the scope are told through
    /// FormattingUpdatedClientMessage.
    /// </summary>
    public abstract class SetLineFormattingOperationBase<TValue> : ReversibleOperationBase
    {
        /// <summary>
        /// The broker is used only to publish FormattingUpdatedClientMessage after the values are
        /// set.
        /// </summary>
        private readonly IClientEventBroker _clientEventBroker;
        /// <summary>
        /// A copy of the given map, so later changes to the caller's dictionary don't affect what
        /// is applied. Null gives an empty map.
        /// </summary>
        private readonly IReadOnlyDictionary<CostEstimateLineViewModel, TValue> _values;

        protected SetLineFormattingOperationBase(IClientEventBroker clientEventBroker, Guid lockScope,
            IDictionary<CostEstimateLineViewModel, TValue> values) : base(lockScope)
        {
            _clientEventBroker = clientEventBroker;
            _values = new Dictionary<CostEstimateLineViewModel, TValue>(values ?? new Dictionary<CostEstimateLineViewModel, TValue>());
        }

        /// <summary>
        /// The name passed to NotifyOfPropertyChange for each changed line.
        /// </summary>
        protected abstract string PropertyName { get; }

        protected abstract TValue GetValue(CostEstimateLineViewModel line);

        protected abstract void SetValue(CostEstimateLineViewModel line, TValue value);

        /// <summary>
        /// Receives the values read before the change, keyed by the same lines, and returns the
        /// operation that restores them.
        /// </summary>
        protected abstract IReversibleOperation CreateInverse(Dictionary<CostEstimateLineViewModel, TValue> oldValues);

        public override ReversibleOperationResult OnExecute()
        {
            // All old values are read before any value is written, so the inverse holds the state
            // from before this execution.
            var oldValues = _values.Keys.ToDictionary(line => line, GetValue);
            foreach (var pair in _values)
            {
                SetValue(pair.Key, pair.Value);
                // A change notification is raised for every line in the map, even when its value
                // was already equal.
                pair.Key.NotifyOfPropertyChange(PropertyName);
            }

            // One message is published per execution, whatever the number of lines, including
            // none.
            _clientEventBroker.PublishClientMessage(new FormattingUpdatedClientMessage(LockScope));
            // Running the inverse produces, in turn, an operation with the values set here, which
            // serves as redo.
            return new ReversibleOperationResult(CreateInverse(oldValues));
        }
    }

    public class SetLineBoldOperation : SetLineFormattingOperationBase<bool>
    {
        public delegate SetLineBoldOperation Factory(Guid lockScope, IDictionary<CostEstimateLineViewModel, bool> values);

        /// <summary>
        /// Used to build the inverse with the same lock scope.
        /// </summary>
        private readonly Factory _factory;

        public SetLineBoldOperation(IClientEventBroker clientEventBroker, Factory factory, Guid lockScope,
            IDictionary<CostEstimateLineViewModel, bool> values) : base(clientEventBroker, lockScope, values)
        {
            _factory = factory;
        }

        protected override string PropertyName => nameof(CostEstimateLineViewModel.IsBold);

        protected override bool GetValue(CostEstimateLineViewModel line) => line.IsBold;

        protected override void SetValue(CostEstimateLineViewModel line, bool value) => line.IsBold = value;

        protected override IReversibleOperation CreateInverse(Dictionary<CostEstimateLineViewModel, bool> oldValues) => _factory(LockScope, oldValues);
    }

    public class SetLineItalicsOperation : SetLineFormattingOperationBase<bool>
    {
        public delegate SetLineItalicsOperation Factory(Guid lockScope, IDictionary<CostEstimateLineViewModel, bool> values);

        private readonly Factory _factory;

        public SetLineItalicsOperation(IClientEventBroker clientEventBroker, Factory factory, Guid lockScope,
            IDictionary<CostEstimateLineViewModel, bool> values) : base(clientEventBroker, lockScope, values)
        {
            _factory = factory;
        }

        protected override string PropertyName => nameof(CostEstimateLineViewModel.IsItalics);

        protected override bool GetValue(CostEstimateLineViewModel line) => line.IsItalics;

        protected override void SetValue(CostEstimateLineViewModel line, bool value) => line.IsItalics = value;

        protected override IReversibleOperation CreateInverse(Dictionary<CostEstimateLineViewModel, bool> oldValues) => _factory(LockScope, oldValues);
    }

    public class SetLineUnderlineOperation : SetLineFormattingOperationBase<bool>
    {
        public delegate SetLineUnderlineOperation Factory(Guid lockScope, IDictionary<CostEstimateLineViewModel, bool> values);

        private readonly Factory _factory;

        public SetLineUnderlineOperation(IClientEventBroker clientEventBroker, Factory factory, Guid lockScope,
            IDictionary<CostEstimateLineViewModel, bool> values) : base(clientEventBroker, lockScope, values)
        {
            _factory = factory;
        }

        protected override string PropertyName => nameof(CostEstimateLineViewModel.IsUnderlined);

        protected override bool GetValue(CostEstimateLineViewModel line) => line.IsUnderlined;

        protected override void SetValue(CostEstimateLineViewModel line, bool value) => line.IsUnderlined = value;

        protected override IReversibleOperation CreateInverse(Dictionary<CostEstimateLineViewModel, bool> oldValues) => _factory(LockScope, oldValues);
    }

    /// <summary>
    /// The value is nullable, so null is stored, read back and restored like any color.
    /// </summary>
    public class SetLineHighlightOperation : SetLineFormattingOperationBase<Color?>
    {
        public delegate SetLineHighlightOperation Factory(Guid lockScope, IDictionary<CostEstimateLineViewModel, Color?> values);

        private readonly Factory _factory;

        public SetLineHighlightOperation(IClientEventBroker clientEventBroker, Factory factory, Guid lockScope,
            IDictionary<CostEstimateLineViewModel, Color?> values) : base(clientEventBroker, lockScope, values)
        {
            _factory = factory;
        }

        protected override string PropertyName => nameof(CostEstimateLineViewModel.Highlight);

        protected override Color? GetValue(CostEstimateLineViewModel line) => line.Highlight;

        protected override void SetValue(CostEstimateLineViewModel line, Color? value) => line.Highlight = value;

        protected override IReversibleOperation CreateInverse(Dictionary<CostEstimateLineViewModel, Color?> oldValues) => _factory(LockScope, oldValues);
    }
}
