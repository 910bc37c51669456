using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.Dtos.Resources;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources.Operations
{
    /// <summary>
    /// Collects field changes of several resources: one update request per resource with the
    /// changed fields as flags, and a parallel undo request holding the old values.
    /// </summary>
    public class UpdateResourceOperationBuilder
    {
        public delegate UpdateResourceOperationBuilder Factory();

        private static readonly Dictionary<string, System.Reflection.PropertyInfo> RequestProperties = typeof(UpdateResourceRequest).GetProperties()
            .ToDictionary(k => k.Name, k => k);

        private readonly UpdateResourceOperation.Factory _updateResourceOperationFactory;
        private readonly Dictionary<Guid, UpdateResourceRequest> _updates = new Dictionary<Guid, UpdateResourceRequest>();
        private readonly Dictionary<Guid, UpdateResourceRequest> _undos = new Dictionary<Guid, UpdateResourceRequest>();

        public UpdateResourceOperationBuilder(UpdateResourceOperation.Factory updateResourceOperationFactory)
        {
            _updateResourceOperationFactory = updateResourceOperationFactory;
        }

        public bool HasChanges => _updates.Any();

        /// <summary>
        /// Records one field change; an unchanged value records nothing. The field's value goes into
        /// the request property of the same name.
        /// </summary>
        public void AddChange(Guid id, ResourceFields field, object oldValue, object newValue)
        {
            if (Equals(oldValue, newValue))
            {
                return;
            }

            AddToUpdates(_updates, id, field, newValue);
            AddToUpdates(_undos, id, field, oldValue);
        }

        private static void AddToUpdates(Dictionary<Guid, UpdateResourceRequest> updates, Guid id, ResourceFields field, object value)
        {
            if (!updates.TryGetValue(id, out var item))
            {
                item = new UpdateResourceRequest { Id = id, Fields = ResourceFields.None };
                updates[id] = item;
            }

            item.Fields |= field;
            RequestProperties[field.ToString()].SetValue(item, value);
        }

        public IReversibleOperation GetOperation(Guid lockScope)
        {
            return _updateResourceOperationFactory(lockScope, _updates.Values.ToArray(), _undos.Values.ToArray());
        }
    }
}
