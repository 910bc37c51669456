/*
 * Abstract scoped message carrying two column flags, whether the column is offered in the column
 * chooser and whether it is read-only; unlike the scope id, both flags stay publicly settable
 * after construction.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages
{
    public abstract class ScopedColumnUsabilityUpdatedClientMessage : ScopedClientMessageBase
    {
        protected ScopedColumnUsabilityUpdatedClientMessage(Guid scopeId, bool isColumnInColumnChooser, bool isColumnReadOnly) : base(scopeId)
        {
            IsColumnInColumnChooser = isColumnInColumnChooser;
            IsColumnReadOnly = isColumnReadOnly;
        }

        public bool IsColumnInColumnChooser { get; set; }

        public bool IsColumnReadOnly { get; set; }
    }
}
