/*
 * Scoped client message with no extra data; the lockScope argument is passed straight to
 * ScopedClientMessageBase as its scope.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ResourceCalculations
{
    public class ResourceCalculationSheetChangedClientMessage : ScopedClientMessageBase
    {
        public ResourceCalculationSheetChangedClientMessage(Guid lockScope) : base(lockScope)
        {
        }
    }
}
