using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;

namespace Calretec.ExpertEstimation.Client.ViewModels.TakeOffs.Operations
{
    /// <summary>
    /// Collects changes to the text fields (comment, formula, define, unit) of several take-off
    /// lines: one update model per line, with the changed fields accumulated as flags, and a
    /// parallel undo model holding the old values.
    /// </summary>
    public class UpdateTakeOffLineOperationBuilder
    {
        private readonly UpdateTakeOffLineOperation.Factory _updateOperationFactory;
        private readonly Dictionary<Guid, UpdateTakeOffLineModel> _updates = new Dictionary<Guid, UpdateTakeOffLineModel>();
        private readonly Dictionary<Guid, UpdateTakeOffLineModel> _undos = new Dictionary<Guid, UpdateTakeOffLineModel>();

        public UpdateTakeOffLineOperationBuilder(UpdateTakeOffLineOperation.Factory updateOperationFactory)
        {
            _updateOperationFactory = updateOperationFactory;
        }

        public bool HasChanges => _updates.Any();

        /// <summary>
        /// Takes the line's current value as the old one. The new value is applied (and the take-off
        /// recalculated from it) when the operation runs; recalculateCalculations is accepted for
        /// callers of the shared builder shape and changes nothing here.
        /// </summary>
        public void AddChangeFromUnchanged(TakeOffLineViewModel item, TakeOffLineFields field, object newValue, bool recalculateCalculations)
        {
            AddChange(item.Id, field, GetValue(item, field), newValue);
        }

        /// <summary>
        /// Records nothing when old and new value are equal (null and empty text count as equal).
        /// </summary>
        public void AddChange(Guid id, TakeOffLineFields field, object oldValue, object newValue)
        {
            var bothBlankText = (oldValue == null || oldValue is string) && (newValue == null || newValue is string)
                && string.IsNullOrEmpty((string)oldValue) && string.IsNullOrEmpty((string)newValue);
            if (Equals(oldValue, newValue) || bothBlankText)
            {
                return;
            }

            Set(_updates, id, field, newValue);
            Set(_undos, id, field, oldValue);
        }

        /// <summary>
        /// Keeps a field's current value for the undo only, for a field the change clears as a side
        /// effect (a cleared formula takes the line's define with it).
        /// </summary>
        public void PersistOldValue(TakeOffLineViewModel item, TakeOffLineFields field, object oldValue)
        {
            Set(_undos, item.Id, field, oldValue);
        }

        public IReversibleOperation GetOperation(Guid lockScope)
        {
            return _updateOperationFactory(lockScope, _updates.Values.ToList(), _undos.Values.ToList());
        }

        private static object GetValue(TakeOffLineViewModel item, TakeOffLineFields field)
        {
            switch (field)
            {
                case TakeOffLineFields.Comment:
                    return item.Comment;
                case TakeOffLineFields.Formula:
                    return item.Formula;
                case TakeOffLineFields.Define:
                    return item.Define;
                case TakeOffLineFields.Unit:
                    return item.Unit;
                default:
                    throw new ArgumentOutOfRangeException(nameof(field), field, "Only text fields of a take-off line are updated here.");
            }
        }

        private static void Set(Dictionary<Guid, UpdateTakeOffLineModel> models, Guid id, TakeOffLineFields field, object value)
        {
            if (!models.TryGetValue(id, out var model))
            {
                model = new UpdateTakeOffLineModel { Id = id };
                models[id] = model;
            }

            model.Fields |= field;
            var text = value?.ToString();
            switch (field)
            {
                case TakeOffLineFields.Comment:
                    model.Comment = text;
                    break;
                case TakeOffLineFields.Formula:
                    model.Formula = text;
                    break;
                case TakeOffLineFields.Define:
                    model.Define = text;
                    break;
                case TakeOffLineFields.Unit:
                    model.Unit = text;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(field), field, "Only text fields of a take-off line are updated here.");
            }
        }
    }
}
