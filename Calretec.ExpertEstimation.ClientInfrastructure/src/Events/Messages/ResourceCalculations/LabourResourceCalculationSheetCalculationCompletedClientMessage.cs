using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ResourceCalculations
{
    /// <summary>
    /// Scoped notice that the calculation of a labour resource's calculation sheet in this lock
    /// scope has finished, so its lines hold the new values.
    /// </summary>
    public class LabourResourceCalculationSheetCalculationCompletedClientMessage : ScopedClientMessageBase
    {
        public LabourResourceCalculationSheetCalculationCompletedClientMessage(Guid lockScope) : base(lockScope)
        {
        }
    }
}
