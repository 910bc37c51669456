/*
 * Applies a batch of field changes to calculation sheet lines, found by Id in the collection the
 * sheet screen returns for this lock scope. It returns an inverse that applies the matching old
 * values. The updates and undos arrays run in parallel, as UpdateLineOperationBuilder builds them.
 * The inverse is the same operation with the two arrays swapped, so undo and redo alternate
 * without rereading old values from the lines.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.Dtos.MetricCalculationSheet;

namespace Calretec.ExpertEstimation.Client.ViewModels.Metrics.CalculationSheet.Operations
{
    /// <summary>
    /// Sets field values on lines of the calculation sheet open in this lock scope; the inverse
    /// sets the undo values.
    /// </summary>
    public class UpdateLineOperation : MetricsCalculationSheetReversibleOperation
    {
        private readonly Factory _factory;
        private readonly LineChange[] _updates;
        private readonly LineChange[] _undos;

        public UpdateLineOperation(IClientEventBroker clientEventBroker, Factory factory, Guid lockScope,
            LineChange[] updates, LineChange[] undos)
            : base(clientEventBroker, lockScope)
        {
            _factory = factory;
            // Null arrays become empty, so executing then changes nothing but still returns an
            // inverse.
            _updates = updates ?? Array.Empty<LineChange>();
            _undos = undos ?? Array.Empty<LineChange>();
        }

        public override ReversibleOperationResult OnExecute()
        {
            // The lines are fetched anew on every execute, so undo and redo act on the current
            // collection. Ids must be unique in that collection, because ToDictionary throws on a
            // repeated key.
            var linesById = GetLineItems().ToDictionary(l => l.Id);
            foreach (var change in _updates)
            {
                // A line removed meanwhile is skipped.
                if (!linesById.TryGetValue(change.Id, out var line))
                {
                    continue;
                }

                switch (change.Field)
                {
                    case MetricCalculationSheetLineFields.Description:
                        line.Description = change.Value?.ToString();
                        break;
                    // Formula and RawValue both write RawValue. Text values go through ToString,
                    // and a null value stays null.
                    case MetricCalculationSheetLineFields.Formula:
                    case MetricCalculationSheetLineFields.RawValue:
                        line.RawValue = change.Value?.ToString();
                        break;
                    case MetricCalculationSheetLineFields.LineNumber:
                        // Convert.ToInt32 turns null into 0, rounds a decimal or double, and
                        // parses a string, throwing on text that is not a number.
                        line.LineNumber = Convert.ToInt32(change.Value);
                        break;
                    default:
                        // Any other field throws. Changes earlier in the array have already been
                        // applied by then.
                        throw new ArgumentOutOfRangeException(nameof(change.Field), change.Field, "The field can't be set on a calculation sheet line.");
                }
            }

            // Example: updates {A, Description, "Net"} with undos {A, Description, "Gross"} give
            // an inverse that sets "Gross", and that inverse's own inverse sets "Net" again.
            return new ReversibleOperationResult(_factory(LockScope, _undos, _updates));
        }

        public delegate UpdateLineOperation Factory(Guid lockScope, LineChange[] updates, LineChange[] undos);

        /// <summary>
        /// One field value of one line.
        /// </summary>
        public sealed class LineChange
        {
            public LineChange(Guid id, MetricCalculationSheetLineFields field, object value)
            {
                Id = id;
                Field = field;
                Value = value;
            }

            public Guid Id { get; }

            public MetricCalculationSheetLineFields Field { get; }

            public object Value { get; }
        }
    }
}
