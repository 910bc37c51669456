/*
 * Pairs a scope Guid, forwarded to the base, with a Unit string that only the class itself can
 * reassign.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ProjectSummary
{
    public class UnitChangedClientMessage : ScopedClientMessageBase
    {
        public UnitChangedClientMessage(Guid scopeId, string unit) : base(scopeId)
        {
            Unit = unit;
        }

        /// <summary>
        /// The Changed Unit
        /// </summary>
        public string Unit { get; private set; }
    }
}
