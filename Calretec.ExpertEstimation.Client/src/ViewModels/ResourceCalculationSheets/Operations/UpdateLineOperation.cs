/*
 * Applies a batch of recorded field changes to the sheet lines open in the operation's lock scope,
 * which it fetches through a client request on the event broker. Each execution returns a new
 * operation, built by the factory with the update and undo arrays swapped. Running that returned
 * operation restores the old values and returns the original change again. Changes are applied in
 * array order, so when the same line and field appear twice, the later change wins.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.ResourceCalculationSheets;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;

namespace Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationSheets.Operations
{
    /// <summary>
    /// Sets field values on lines of the resource calculation sheet open in this lock scope (the
    /// lines are edited on the client and saved with the sheet); the inverse sets the old values.
    /// </summary>
    public class UpdateLineOperation : ReversibleOperationBase
    {
        private readonly IClientEventBroker _clientEventBroker;
        private readonly Factory _factory;
        private readonly LineChange[] _updates;
        private readonly LineChange[] _undos;

        public UpdateLineOperation(IClientEventBroker clientEventBroker, Factory factory, Guid lockScope,
            LineChange[] updates, LineChange[] undos)
            : base(lockScope)
        {
            _clientEventBroker = clientEventBroker;
            _factory = factory;
            // Null arrays become empty ones, so an operation with nothing to do still executes and
            // returns its inverse.
            _updates = updates ?? Array.Empty<LineChange>();
            _undos = undos ?? Array.Empty<LineChange>();
        }

        public override ReversibleOperationResult OnExecute()
        {
            var request = new LinesClientRequest(LockScope);
            // The lines in request.Items, read after publishing, are edited in place. ToDictionary
            // throws if two of them share an Id.
            _clientEventBroker.PublishClientRequest(request);
            var linesById = request.Items.ToDictionary(l => l.Id);

            foreach (var change in _updates)
            {
                // A line removed meanwhile is skipped.
                if (!linesById.TryGetValue(change.Id, out var line))
                {
                    continue;
                }

                switch (change.Field)
                {
                    case ResourceCalculationSheetLineFields.Description:
                        line.Description = change.Value?.ToString();
                        break;
                    case ResourceCalculationSheetLineFields.Value:
                        // Convert.ToDecimal accepts any convertible value: for example, the int 5
                        // and the string "5" both give 5m. Null clears the value.
                        line.Value = change.Value == null ? (decimal?)null : Convert.ToDecimal(change.Value);
                        break;
                    case ResourceCalculationSheetLineFields.Formula:
                        line.Formula = change.Value?.ToString();
                        break;
                    case ResourceCalculationSheetLineFields.LineNumber:
                        // Convert.ToInt32(null) returns 0, so a null value sets line number 0
                        // instead of throwing.
                        line.LineNumber = Convert.ToInt32(change.Value);
                        break;
                    default:
                        // Any other field stops execution here, after the changes earlier in the
                        // array have already been applied.
                        throw new ArgumentOutOfRangeException(nameof(change.Field), change.Field, "The field can't be set on a calculation sheet line.");
                }
            }

            // The undos become the new updates and the updates become the new undos. For example,
            // Value 10→12 gives an inverse that sets 10, and that inverse's own inverse sets 12
            // again.
            return new ReversibleOperationResult(_factory(LockScope, _undos, _updates));
        }

        /// <summary>
        /// The parameters are lockScope, then updates, then undos. Passing the last two the other
        /// way round builds the inverse operation.
        /// </summary>
        public delegate UpdateLineOperation Factory(Guid lockScope, LineChange[] updates, LineChange[] undos);

        /// <summary>
        /// One field value of one line.
        /// </summary>
        public sealed class LineChange
        {
            public LineChange(Guid id, ResourceCalculationSheetLineFields field, object value)
            {
                Id = id;
                Field = field;
                Value = value;
            }

            public Guid Id { get; }

            public ResourceCalculationSheetLineFields Field { get; }

            public object Value { get; }
        }
    }
}
