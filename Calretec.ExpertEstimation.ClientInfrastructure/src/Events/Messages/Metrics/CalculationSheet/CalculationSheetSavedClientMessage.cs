/*
 * Message naming a saved calculation sheet by id; derived types can reassign the id through the
 * protected setter.
 */
using Caliburn.Micro;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Metrics.CalculationSheet
{
    public class CalculationSheetSavedClientMessage : ClientMessageBase
    {
        public Guid CalculationSheetId { get; protected set; }

        public CalculationSheetSavedClientMessage(Guid calculationSheetId)
        {
            CalculationSheetId = calculationSheetId;
        }
    }
}
