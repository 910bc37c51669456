namespace Calretec.ExpertEstimation.Interfaces
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Security configuration interface.
    /// </summary>
    public interface ISecurityConfiguration
    {
        /// <summary>
        /// Gets set of privilege IDs that are associated with the specified group ID.
        /// </summary>
        /// <param name="groupId">The group ID.</param>
        /// <returns>The resulting priviligelist.</returns>
        HashSet<Guid> GetGroupPrivileges(Guid groupId);

        /// <summary>
        /// Gets set of privilege IDs that are associated with the specified group ID(s).
        /// </summary>
        /// <param name="groupIds">The group IDs.</param>
        /// <returns>The resulting privilige list.</returns>
        HashSet<Guid> GetGroupPrivileges(Guid[] groupIds);

        /// <summary>
        /// Sets set of privilege IDs that are associated with the specified group ID.
        /// </summary>
        /// <param name="groupId">The group ID.</param>
        /// <param name="privilegeIds">The privilige IDs.</param>
        /// <returns>The resulting privilige list</returns>
        ISet<Guid> SetGroupPrivileges(Guid groupId, Guid[] privilegeIds);

        /// <summary>
        /// Clears all groups and privileges.
        /// </summary>
        /// <returns>True if all clear</returns>
        bool ClearGroupsAndPrivileges();
    }
}
