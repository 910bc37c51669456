/*
 * Collects field changes for take off sets into matched forward and undo requests, one request per
 * set id. Changes are written by reflection: a TakeOffSetFields value names a property to read on
 * TakeOffSetItemViewModel and to set on UpdateTakeOffSetRequest. Each recorded change adds the new
 * value to the update request and the old value to the undo request for the same id. GetOperation
 * then hands both sets to UpdateTakeOffSetsOperation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;

namespace Calretec.ExpertEstimation.Client.ViewModels.TakeOffSets.Operations
{
    public class UpdateTakeOffSetsOperationBuilder
    {
        /// <summary>
        /// Property lookup by name, built once per type. A field name that has no matching property
        /// throws KeyNotFoundException on lookup.
        /// </summary>
        private static readonly Dictionary<string, PropertyInfo> _updateModelProperties =
            typeof(UpdateTakeOffSetRequest).GetProperties().ToDictionary(k => k.Name, k => k);

        private static readonly Dictionary<string, PropertyInfo> _viewModelProperties =
            typeof(TakeOffSetItemViewModel).GetProperties().ToDictionary(k => k.Name, k => k);

        private readonly UpdateTakeOffSetsOperation.Factory _updateFactory;
        /// <summary>
        /// Filled in step with _undos for the same ids and fields, so each forward request has an
        /// undo request with the same Fields flags.
        /// </summary>
        private readonly Dictionary<Guid, UpdateTakeOffSetRequest> _updates = new Dictionary<Guid, UpdateTakeOffSetRequest>();
        private readonly Dictionary<Guid, UpdateTakeOffSetRequest> _undos = new Dictionary<Guid, UpdateTakeOffSetRequest>();


        public UpdateTakeOffSetsOperationBuilder(UpdateTakeOffSetsOperation.Factory updateFactory)
        {
            _updateFactory = updateFactory;
        }

        public bool HasChanges => _updates.Any();

        /// <summary>
        /// Reads the current value from the view model and skips the change if it equals newValue.
        /// Otherwise it converts newValue to the property's type with ConvertIt.To. With
        /// updateItem, it also writes the converted value back to the model. The change is recorded
        /// with the pre-conversion existing value as the undo value.
        /// </summary>
        public void AddChangeFromUnchanged(TakeOffSetItemViewModel model, TakeOffSetFields field, object newValue, bool updateItem = false)
        {
            var propertyInfo = _viewModelProperties[field.ToString()];
            var existing = propertyInfo.GetValue(model);
            if (Equals(existing, newValue))
            {
                return;
            }

            var val = ConvertIt.To(propertyInfo.PropertyType, newValue);

            if (updateItem)
            {
                propertyInfo.SetValue(model, val);
            }

            // AddChange compares again after conversion, so if ConvertIt.To yields a value equal
            // to the existing one, nothing is recorded. The model may already have been set to
            // that equal value when updateItem is true.
            AddChange(model.Id, field, existing, val);
        }

        public void AddChange(Guid id, TakeOffSetFields field, object oldValue, object newValue)
        {
            if (Equals(oldValue, newValue))
            {
                return;
            }

            // Recording both sides together keeps _updates and _undos aligned per id and field,
            // which HasChanges and GetOperation rely on.
            AddToUpdates(_updates, id, field, newValue);
            AddToUpdates(_undos, id, field, oldValue);
        }

        /// <summary>
        /// Associates change with the same request for[sequential] changes to the same take off set.
        /// </summary>
        public static void AddToUpdates(Dictionary<Guid, UpdateTakeOffSetRequest> updates, Guid id, TakeOffSetFields field, object value)
        {
            if (!updates.TryGetValue(id, out var req))
            {
                req = new UpdateTakeOffSetRequest { Id = id };
                updates[id] = req;
            }

            // Each field can be set only once per set id per builder. Adding two different fields
            // for one id merges them into one request whose Fields holds both flags. Adding the
            // same field twice throws.
            if (req.Fields.HasFlag(field))
            {
                throw new ExpertEstimationException($"Field {field.ToDescription()} already set on Take Off Set with Id: {id}");
            }

            req.Fields |= field;
            // The field ReferenceName is stored in the request's Reference property. Every other
            // field uses the property named after the enum value.
            var fieldName = field.ToString() == "ReferenceName" ? "Reference" : field.ToString();
            _updateModelProperties[fieldName].SetValue(req, value);
        }

        public IReversibleOperation GetOperation(Guid lockScope)
        {
            // Both lists come from the dictionaries' Values, one request per set id in each.
            return _updateFactory.Invoke(lockScope, _updates.Values.ToList(), _undos.Values.ToList());
        }
    }
}
