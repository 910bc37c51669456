/*
 * Applies a list of field changes to cost estimate lines and returns an operation that applies a
 * second list of changes as the undo. Executing asks for the current line view models of the lock
 * scope through a client request and indexes them by Id. It checks that every changed line still
 * exists before touching any of them, then applies the changes in list order. The inverse is the
 * same operation type with the two lists swapped, so undo and redo alternate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations
{
    /// <summary>
    /// Sets field values on lines of the cost estimate open under the lock scope. The estimate is
    /// saved as a whole, so the change is made on the line view models; the inverse operation
    /// puts the old values back.
    /// </summary>
    public class UpdateCostEstimateLineOperation : ReversibleOperationBase
    {
        /// <summary>
        /// changes are applied on execute; undoChanges are the values applied by the inverse.
        /// </summary>
        public delegate UpdateCostEstimateLineOperation Factory(Guid lockScope,
            IReadOnlyList<CostEstimateLineFieldChange> changes,
            IReadOnlyList<CostEstimateLineFieldChange> undoChanges);

        private readonly IClientEventBroker _clientEventBroker;
        private readonly Factory _factory;
        private readonly IReadOnlyList<CostEstimateLineFieldChange> _changes;
        private readonly IReadOnlyList<CostEstimateLineFieldChange> _undoChanges;

        public UpdateCostEstimateLineOperation(IClientEventBroker clientEventBroker,
            Factory factory,
            Guid lockScope,
            IReadOnlyList<CostEstimateLineFieldChange> changes,
            IReadOnlyList<CostEstimateLineFieldChange> undoChanges) : base(lockScope)
        {
            _clientEventBroker = clientEventBroker;
            _factory = factory;
            // Null lists become empty. An operation with no changes sets nothing and returns an
            // inverse with the lists swapped.
            _changes = changes ?? Array.Empty<CostEstimateLineFieldChange>();
            _undoChanges = undoChanges ?? Array.Empty<CostEstimateLineFieldChange>();
        }

        public override ReversibleOperationResult OnExecute()
        {
            var request = new CostEstimateLinesClientRequest(LockScope);
            _clientEventBroker.PublishClientRequest(request, true);

            // The lines are read from the request after publishing. Null Items counts as no lines,
            // so any change is then reported as missing.
            var lines = (request.Items ?? Enumerable.Empty<CostEstimateLineViewModel>()).ToDictionary(l => l.Id);
            var missing = _changes.Where(c => !lines.ContainsKey(c.LineId)).Select(c => c.LineId).Distinct().ToArray();
            // If any target line is gone, the result carries a message listing the distinct Ids
            // and no change at all is applied.
            if (missing.Any())
            {
                return new ReversibleOperationResult($"The cost estimate line(s) to update no longer exist: {string.Join(", ", missing)}.");
            }

            // Changes run in list order, so if two touch the same field of one line, the later
            // value stays.
            foreach (var change in _changes)
            {
                change.ApplyTo(lines[change.LineId]);
            }

            // The inverse swaps the changes and their undo values.
            return new ReversibleOperationResult(_factory(LockScope, _undoChanges, _changes));
        }
    }

    /// <summary>
    /// One field of one line set to a value.
    /// </summary>
    public sealed class CostEstimateLineFieldChange
    {
        /// <summary>
        /// Maps the fields whose line property has a different name. Every other field uses its
        /// enum name as the property name.
        /// </summary>
        private static readonly Dictionary<CostEstimateLineFields, string> PropertyNames = new Dictionary<CostEstimateLineFields, string>
        {
            [CostEstimateLineFields.ResourceName] = nameof(CostEstimateLineViewModel.ResourceName),
        };

        public CostEstimateLineFieldChange(Guid lineId, CostEstimateLineFields field, object value)
        {
            LineId = lineId;
            Field = field;
            Value = value;
        }

        public Guid LineId { get; }

        public CostEstimateLineFields Field { get; }

        public object Value { get; }

        /// <summary>
        /// The line's property that holds the field (Description, Formula, Quantity, ...).
        /// </summary>
        public static System.Reflection.PropertyInfo GetProperty(CostEstimateLineFields field)
        {
            // For example, Formula is not in the map, so the property named "Formula" is used;
            // ResourceName maps through nameof.
            var name = PropertyNames.TryGetValue(field, out var mapped) ? mapped : field.ToString();
            // A field with no matching public property throws ArgumentOutOfRangeException.
            return typeof(CostEstimateLineViewModel).GetProperty(name)
                   ?? throw new ArgumentOutOfRangeException(nameof(field), field, "A single cost estimate line field is expected.");
        }

        public void ApplyTo(CostEstimateLineViewModel line)
        {
            var property = GetProperty(Field);
            // The stored value goes through ConvertIt.To with the property's type before it is set
            // by reflection, then the change is raised under the property's name.
            property.SetValue(line, ConvertIt.To(property.PropertyType, Value));
            line.NotifyOfPropertyChange(property.Name);

            // A formula change also calls AssignFormula so the line takes up the new formula text.
            if (Field == CostEstimateLineFields.Formula)
            {
                line.AssignFormula();
            }
        }
    }
}
