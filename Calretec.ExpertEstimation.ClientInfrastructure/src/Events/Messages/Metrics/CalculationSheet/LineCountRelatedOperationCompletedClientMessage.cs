/*
 * Scoped message that may carry the selected line number. The parameter is optional and defaults
 * to null, and scopeId goes to the scoped base class.
 */
using Caliburn.Micro;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Metrics.CalculationSheet
{
    public class LineCountRelatedOperationCompletedClientMessage : ScopedClientMessageBase
    {
        public int? CurrentSelectedLineNumber { get; }

        public LineCountRelatedOperationCompletedClientMessage(Guid scopeId, int? currentSelectedLineNumber = null) : base(scopeId)
        {
            CurrentSelectedLineNumber = currentSelectedLineNumber;
        }
    }
}
