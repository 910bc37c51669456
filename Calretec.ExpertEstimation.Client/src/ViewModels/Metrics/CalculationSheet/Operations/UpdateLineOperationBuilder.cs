/*
 * Accumulates line field changes for one undoable UpdateLineOperation. Each recorded change adds
 * the new value to one list and the old value to the other at the same index. The operation relies
 * on this pairing when it swaps the arrays to build its inverse. Changes that would leave a value
 * as it is are dropped, and HasChanges tells whether anything is left to build.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.Dtos.MetricCalculationSheet;

namespace Calretec.ExpertEstimation.Client.ViewModels.Metrics.CalculationSheet.Operations
{
    /// <summary>
    /// Collects field changes of several calculation sheet lines into one operation, with the old
    /// values kept for its undo.
    /// </summary>
    public class UpdateLineOperationBuilder
    {
        private readonly UpdateLineOperation.Factory _updateOperationFactory;
        private readonly List<UpdateLineOperation.LineChange> _updates = new List<UpdateLineOperation.LineChange>();
        /// <summary>
        /// Kept index for index with _updates; the two lists only ever grow together.
        /// </summary>
        private readonly List<UpdateLineOperation.LineChange> _undos = new List<UpdateLineOperation.LineChange>();

        public UpdateLineOperationBuilder(UpdateLineOperation.Factory updateOperationFactory)
        {
            _updateOperationFactory = updateOperationFactory;
        }

        public bool HasChanges => _updates.Count > 0;

        /// <summary>
        /// Takes the line's current value of the field as the old one.
        /// </summary>
        public void AddChangeFromUnchanged(MetricCalculationSheetLineViewModel line, MetricCalculationSheetLineFields field, object newValue)
        {
            // GetValue reads the old value from the line, so this must be called before the line
            // itself is changed.
            AddChange(line.Id, field, GetValue(line, field), newValue);
        }

        /// <summary>
        /// Records nothing when old and new value are equal (null and empty text count as equal).
        /// </summary>
        public void AddChange(Guid id, MetricCalculationSheetLineFields field, object oldValue, object newValue)
        {
            // The type checks come first so the string casts run only on null or string values; a
            // boxed number would make the cast throw. Example: old null and new "" both count as
            // blank, so nothing is recorded. Old "a" and new "" is recorded.
            var bothBlankText = (oldValue == null || oldValue is string) && (newValue == null || newValue is string)
                && string.IsNullOrEmpty((string)oldValue) && string.IsNullOrEmpty((string)newValue);
            // Equals on boxed values compares type and value, so two boxed ints 3 match and the
            // change is dropped.
            if (Equals(oldValue, newValue) || bothBlankText)
            {
                return;
            }

            _updates.Add(new UpdateLineOperation.LineChange(id, field, newValue));
            _undos.Add(new UpdateLineOperation.LineChange(id, field, oldValue));
        }

        public IReversibleOperation GetOperation(Guid lockScope)
        {
            // ToArray copies the lists, so changes added later do not alter an operation already
            // built. Each call builds an operation over all changes recorded so far.
            return _updateOperationFactory(lockScope, _updates.ToArray(), _undos.ToArray());
        }

        private static object GetValue(MetricCalculationSheetLineViewModel line, MetricCalculationSheetLineFields field)
        {
            switch (field)
            {
                case MetricCalculationSheetLineFields.Description:
                    return line.Description;
                case MetricCalculationSheetLineFields.Formula:
                case MetricCalculationSheetLineFields.RawValue:
                    return line.RawValue;
                case MetricCalculationSheetLineFields.LineNumber:
                    return line.LineNumber;
                default:
                    throw new ArgumentOutOfRangeException(nameof(field), field, "The field can't be set on a calculation sheet line.");
            }
        }
    }
}
