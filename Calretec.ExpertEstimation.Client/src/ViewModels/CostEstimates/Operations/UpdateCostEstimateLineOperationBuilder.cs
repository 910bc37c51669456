using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations
{
    /// <summary>
    /// Collects field changes on several lines into one UpdateCostEstimateLineOperation, with a
    /// parallel list of the old values for its undo.
    /// </summary>
    public class UpdateCostEstimateLineOperationBuilder
    {
        private readonly UpdateCostEstimateLineOperation.Factory _factory;
        private readonly List<CostEstimateLineFieldChange> _changes = new List<CostEstimateLineFieldChange>();
        private readonly List<CostEstimateLineFieldChange> _undoChanges = new List<CostEstimateLineFieldChange>();

        public UpdateCostEstimateLineOperationBuilder(UpdateCostEstimateLineOperation.Factory factory)
        {
            _factory = factory;
        }

        public bool HasChanges => _changes.Any();

        /// <summary>
        /// Takes the old value from the line. With alwaysAdd an unchanged value is still recorded;
        /// the line itself is not changed here (the operation does that).
        /// </summary>
        public void AddChangeFromUnchanged(CostEstimateLineViewModel line, CostEstimateLineFields field, object newValue, bool alwaysAdd = false)
        {
            var oldValue = CostEstimateLineFieldChange.GetProperty(field).GetValue(line);
            if (!alwaysAdd && Equals(oldValue, newValue))
            {
                return;
            }

            _changes.Add(new CostEstimateLineFieldChange(line.Id, field, newValue));
            _undoChanges.Add(new CostEstimateLineFieldChange(line.Id, field, oldValue));
        }

        public void AddChange(Guid lineId, CostEstimateLineFields field, object oldValue, object newValue)
        {
            if (Equals(oldValue, newValue))
            {
                return;
            }

            _changes.Add(new CostEstimateLineFieldChange(lineId, field, newValue));
            // Undo puts the values back in the reverse order they were set.
            _undoChanges.Insert(0, new CostEstimateLineFieldChange(lineId, field, oldValue));
        }

        public IReversibleOperation GetOperation(Guid lockScope)
        {
            return _factory(lockScope, _changes.ToArray(), _undoChanges.ToArray());
        }
    }
}
