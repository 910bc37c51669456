/*
 * Applies flagged field changes to take-off lines, looked up by Id in the lock scope's collection,
 * and returns a reverse operation built with the same factory. The undo values are either those
 * given or ones captured from each line just before it changes. The reverse receives this
 * operation's updates as its own undo values, so undo and redo swap the two lists each time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.TakeOff;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;

namespace Calretec.ExpertEstimation.Client.ViewModels.TakeOffs.Operations
{
    /// <summary>
    /// Sets field values on lines of the take-off open in this lock scope. The reverse operation
    /// sets the undo values; when none were given, the values the lines held before the change.
    /// </summary>
    public class UpdateTakeOffLineOperation : TakeOffReversibleOperation
    {
        private readonly Factory _operationFactory;
        private readonly List<UpdateTakeOffLineModel> _updates;
        private readonly List<UpdateTakeOffLineModel> _undos;

        public UpdateTakeOffLineOperation(
            IClientEventBroker clientEventBroker,
            Factory operationFactory,
            Guid lockScope,
            List<UpdateTakeOffLineModel> updates,
            List<UpdateTakeOffLineModel> undos)
            : base(clientEventBroker, lockScope)
        {
            _operationFactory = operationFactory;
            _updates = updates ?? new List<UpdateTakeOffLineModel>();
            // Null lists become empty. An empty undo list means the captured values are used
            // instead.
            _undos = undos ?? new List<UpdateTakeOffLineModel>();
        }

        public override ReversibleOperationResult OnExecute()
        {
            // ToDictionary throws if two lines in the collection share an Id.
            var linesById = GetLineItems().ToDictionary(l => l.Id);
            var previousValues = new List<UpdateTakeOffLineModel>();
            var unitChanged = false;

            foreach (var update in _updates)
            {
                // A line removed meanwhile is skipped.
                if (!linesById.TryGetValue(update.Id, out var line))
                {
                    continue;
                }

                // Captured before any field is assigned, so it holds the old values.
                previousValues.Add(Capture(line, update));

                if (update.Fields.HasFlag(TakeOffLineFields.Comment))
                {
                    line.Comment = update.Comment;
                }

                if (update.Fields.HasFlag(TakeOffLineFields.Define))
                {
                    line.Define = update.Define;
                }

                if (update.Fields.HasFlag(TakeOffLineFields.Unit))
                {
                    // The comparison is ordinal, so setting the same text does not count as a
                    // change. The message is sent once after the loop, and only if some line's
                    // unit really differed.
                    unitChanged |= !string.Equals(line.Unit, update.Unit, StringComparison.Ordinal);
                    line.Unit = update.Unit;
                }

                // Only the keys in Attributes are set; the line's other attribute values are left
                // as they are.
                if (update.Fields.HasFlag(TakeOffLineFields.TakeOffAttribute) && update.Attributes != null)
                {
                    foreach (var attribute in update.Attributes)
                    {
                        line.SetAttributeValue(attribute.Key, attribute.Value);
                    }
                }

                if (update.Fields.HasFlag(TakeOffLineFields.Formula))
                {
                    line.Formula = update.Formula;
                    line.AssignFormula();
                }
            }

            if (unitChanged)
            {
                ClientEventBroker.PublishClientMessage(new TakeOffLineUnitChangedClientMessage(LockScope));
            }

            // Example: an update built without undos captures the old Comment and returns a
            // reverse whose undos are this update. That reverse's undos are not empty, so its own
            // reverse reapplies this update rather than capturing again.
            var undos = _undos.Any() ? _undos : previousValues;
            return new ReversibleOperationResult(_operationFactory(LockScope, undos, _updates));
        }

        /// <summary>
        /// The line's current values of the fields the update sets.
        /// </summary>
        private static UpdateTakeOffLineModel Capture(TakeOffLineViewModel line, UpdateTakeOffLineModel update)
        {
            // Every scalar field is copied whatever the flags, but the copied Fields limits which
            // ones the reverse applies. Attribute keys the update sets but the line lacks are
            // captured as null, so undo sets them to null rather than removing them.
            var attributeValues = line.AttributeValues;
            return new UpdateTakeOffLineModel
            {
                Id = line.Id,
                Fields = update.Fields,
                Comment = line.Comment,
                Formula = line.Formula,
                Define = line.Define,
                Unit = line.Unit,
                Attributes = (update.Attributes ?? new Dictionary<Guid, decimal?>()).Keys
                    .ToDictionary(k => k, k => attributeValues.TryGetValue(k, out var value) ? value : null)
            };
        }

        public delegate UpdateTakeOffLineOperation Factory(
            Guid lockScope,
            List<UpdateTakeOffLineModel> updates,
            List<UpdateTakeOffLineModel> undos);
    }
}
