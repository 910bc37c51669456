/*
 * Scoped client message carrying one flag, ShowPath, with the scope id; the flag is get-only, so
 * it is fixed at construction.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ResourceUsageTree
{
    public class ResourceUsageTreeShowUsagePathChangedClientMessage : ScopedClientMessageBase
    {
        public ResourceUsageTreeShowUsagePathChangedClientMessage(Guid scopeId, bool showPath) : base(scopeId)
        {
            ShowPath = showPath;
        }

        public bool ShowPath { get; }
    }
}
