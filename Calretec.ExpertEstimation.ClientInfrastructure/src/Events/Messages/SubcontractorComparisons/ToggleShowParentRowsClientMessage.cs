/*
 * Scoped client message carrying whether parent rows are being shown; IsShowingParents is get-only
 * and fixed at construction.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.SubcontractorComparisons
{
    public class ToggleShowParentRowsClientMessage : ScopedClientMessageBase
    {
        public ToggleShowParentRowsClientMessage(Guid scopeId, bool isShowingParents) : base(scopeId)
        {
            IsShowingParents = isShowingParents;
        }

        public bool IsShowingParents { get; }
    }
}
