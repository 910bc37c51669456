using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos.CostSchedules;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct.PropertyUpdater
{
    /// <summary>
    /// Updates a field of direct cost schedule rows through the registered update strategies.
    /// </summary>
    public interface IDirectCostScheduleItemPropertyUpdater
    {
        void SetUpdatesLockScope(Guid lockScope);

        void DoUpdate(IReadOnlyCollection<DirectCostScheduleItemViewModel> items, DirectCostScheduleItemFields field, object newValue, IReadOnlyCollection<object> previousValues = null);
    }
}
