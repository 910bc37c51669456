/*
 * Sealed scoped message carrying one flag, ShowPath, for the usage tree; scopeId goes to the
 * scoped base class.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.MatrixItemUsageTree
{
    public sealed class MatrixItemUsageTreeShowUsagePathChangedClientMessage : ScopedClientMessageBase
    {
        public bool ShowPath { get; }

        public MatrixItemUsageTreeShowUsagePathChangedClientMessage(Guid scopeId, bool showPath)
            : base(scopeId)
        {
            ShowPath = showPath;
        }
    }
}
