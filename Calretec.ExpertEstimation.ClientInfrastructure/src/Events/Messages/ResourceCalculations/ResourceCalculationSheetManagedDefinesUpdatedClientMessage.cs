/*
 * Client message pairing a template id with a ManagedDefineListDto. The constructor stores both
 * values exactly as given, with no checks, and both properties stay publicly settable afterwards,
 * so a receiver may see them reassigned.
 */
using System;

using Calretec.ExpertEstimation.Dtos.CostEstimates;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ResourceCalculations
{
    public class ResourceCalculationSheetManagedDefinesUpdatedClientMessage : ClientMessageBase
    {
        public ResourceCalculationSheetManagedDefinesUpdatedClientMessage(Guid templateId, ManagedDefineListDto managedDefines)
        {
            TemplateId = templateId;
            ManagedDefines = managedDefines;
        }

        public Guid TemplateId { get; set; }

        public ManagedDefineListDto ManagedDefines { get; set; }
    }
}
