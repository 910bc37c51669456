/*
 * Client message holding one calculation sheet id, set in the constructor; the protected setter
 * lets only this class and subclasses change it.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ResourceCalculations
{
    public class CalculationSheetSavedClientMessage : ClientMessageBase
    {
        public CalculationSheetSavedClientMessage(Guid calculationSheetId)
        {
            CalculationSheetId = calculationSheetId;
        }

        public Guid CalculationSheetId { get; protected set; }
    }
}
