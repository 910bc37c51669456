using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ProjectSummary
{
    /// <summary>
    /// When an OnLine Unit has Changed
    /// </summary>
    public class UnitChangingClientMessage : ScopedClientMessageBase
    {
        public UnitChangingClientMessage(Guid scopeId,  string unit) : base(scopeId)
        {
            Unit = unit;
        }

        /// <summary>
        /// The Changed Unit
        /// </summary>
        public string Unit { get; private set; }
    }
}
