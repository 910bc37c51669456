using System;

namespace Calretec.ExpertEstimation.Interfaces.CodeSets
{
    /// <summary>
    /// Schedule item allocation identified by its own id.
    /// </summary>
    public interface ICodeScheduleItemAllocation : IEntity, IIdentifiable
    {
        Guid ScheduleItemId { get; }
        /// <summary>
        /// The percentage of the usage that gets code to the parent of this code.  i.e. not the percentage of the usage that gets coded to this code, but its parent(ICode).
        /// </summary>
        decimal AllocatedPercentage { get; }
        /// <summary>
        /// This percentage applies to the parent code, not to this code.
        /// </summary>
        void SetAllocatedPercentage(decimal allocatedPercentage);
    }
}
