/*
 * Collects matrix field changes one field at a time and turns them into a single
 * UpdateMatrixFieldsOperation. For each matrix id it keeps two DTOs: one in _updates with the new
 * values and one in _undos with the old values. Every recorded change sets the same flag in both,
 * so the two maps always hold the same ids and flags. Reflection maps a MatrixFields name to the
 * matching property of MatrixViewModel, for reading the current value, and of
 * UpdateMatrixFieldsRequestDto, for storing it. GetOperation passes the accumulated values to the
 * factory, and the maps are not cleared afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.WebServices.Matrices;

namespace Calretec.ExpertEstimation.Client.ViewModels.Matrices.Operations
{
    public class UpdateMatrixFieldsOperationBuilder
    {
        private readonly UpdateMatrixFieldsOperation.Factory _updateMatrixFieldsOperationFactory;
        private readonly Dictionary<Guid, UpdateMatrixFieldsRequestDto> _updates = new Dictionary<Guid, UpdateMatrixFieldsRequestDto>();
        private readonly Dictionary<Guid, UpdateMatrixFieldsRequestDto> _undos = new Dictionary<Guid, UpdateMatrixFieldsRequestDto>();

        public UpdateMatrixFieldsOperationBuilder(UpdateMatrixFieldsOperation.Factory updateMatrixFieldsOperationFactory)
        {
            _updateMatrixFieldsOperationFactory = updateMatrixFieldsOperationFactory;
        }

        /// <summary>
        /// True once any change with differing old and new values has been recorded.
        /// </summary>
        public bool HasChanges => _updates.Any();

        /// <summary>
        /// Property lookups by name, built once per type. Looking up a name that matches no
        /// property throws KeyNotFoundException at the indexer.
        /// </summary>
        private static readonly Dictionary<string, System.Reflection.PropertyInfo> _requestProperties = typeof(UpdateMatrixFieldsRequestDto).GetProperties()
            .ToDictionary(k => k.Name, k => k);
        private static readonly Dictionary<string, System.Reflection.PropertyInfo> _viewModelProperties = typeof(MatrixViewModel).GetProperties()
            .ToDictionary(k => k.Name, k => k);

        /// <summary>
        /// field must be a single flag, because the ToString of a combined value gives a
        /// comma-separated list that matches no property. The old value is read from the model
        /// itself. newValue is converted to the property's type before it is stored, and it is
        /// written back to the model only when updateItem is true.
        /// </summary>
        public void AddChangeFromUnchanged(MatrixViewModel model, MatrixFields field, object newValue, bool updateItem = false)
        {
            var property = _viewModelProperties[field.ToString()];
            var oldValue = property.GetValue(model);

            if (Equals(oldValue, newValue))
            {
                return;
            }

            var convertedNewValue = ConvertIt.To(property.PropertyType, newValue);

            if (updateItem)
            {
                property.SetValue(model, convertedNewValue);
            }

            AddChange(model.Id, field, oldValue, convertedNewValue);
        }

        public void AddChange(Guid id, MatrixFields field, object oldValue, object newValue)
        {
            // Unchanged values are dropped, so no DTO or flag is created for them.
            if (Equals(oldValue, newValue))
            {
                return;
            }

            AddToUpdates(_updates, id, field, newValue);
            AddToUpdates(_undos, id, field, oldValue);
        }

        public static void AddToUpdates(Dictionary<Guid, UpdateMatrixFieldsRequestDto> updates, Guid id, MatrixFields field, object value)
        {
            if (!updates.TryGetValue(id, out var item))
            {
                item = new UpdateMatrixFieldsRequestDto {Id = id};
                updates[id] = item;
            }

            // Recording the same field twice for one id throws instead of overwriting, which keeps
            // a single old value per field for undo.
            if (item.Field.HasFlag(field))
            {
                throw new ExpertEstimationException($"Field {field.ToDescription()} already set on Matrix with Id: {id}");
            }

            item.Field |= field;
            // The enum member MatrixName maps to the DTO property Name, and every other field uses
            // its own name; for example, Unit sets the Unit property.
            var propertyName = field.ToString() == "MatrixName" ? "Name": field.ToString();
            _requestProperties[propertyName].SetValue(item, value);
        }

        /// <summary>
        /// Each call creates a new operation from snapshots of the current values. The inverse
        /// operation reuses the same lockScope.
        /// </summary>
        public IReversibleOperation GetOperation(Guid lockScope)
        {
            return _updateMatrixFieldsOperationFactory(
                lockScope,
                _updates.Values.ToArray(),
                _undos.Values.ToArray()
            );
        }
    }
}
