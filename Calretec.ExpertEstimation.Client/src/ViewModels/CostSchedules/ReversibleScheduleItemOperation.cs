using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules
{
    /// <summary>
    /// Base for cost schedule item operations whose server call reports per-item failures instead
    /// of failing as a whole.
    /// </summary>
    public abstract class ReversibleScheduleItemOperation : ReversibleOperationBase
    {
        protected ReversibleScheduleItemOperation(Guid lockScope) : base(lockScope)
        {
        }

        /// <summary>
        /// Why the operation can't run now; none by default.
        /// </summary>
        public virtual IEnumerable<string> CanExecuteFailedReasons => Enumerable.Empty<string>();

        /// <summary>
        /// Shows the reasons of the failed items; only the first 10 so the user isn't flooded.
        /// </summary>
        public static void AlertUserOfErrors(IDictionary<Guid, string[]> failedItems)
        {
            if (failedItems == null)
            {
                return;
            }

            foreach (var error in failedItems.Take(10))
            {
                Alert.OfError("Update Item", "Could not perform update.\n" + string.Join(",\n", error.Value ?? Array.Empty<string>()));
            }
        }
    }
}
