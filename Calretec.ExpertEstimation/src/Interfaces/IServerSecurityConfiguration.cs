namespace Calretec.ExpertEstimation.Interfaces
{
    using System;

    /// <summary>
    /// Server security configuration interface.
    /// </summary>
    public interface IServerSecurityConfiguration
    {
        /// <summary>
        /// Gets a value indicating whether is security enabled.
        /// </summary>
        bool IsSecurityEnabled { get; }

        /// <summary>
        /// Saves server security flag to db + set IsSecurityEnabled
        /// </summary>
        /// <param name="enableSecurity">True to enable security.</param>
        void SetServerSecurity(bool enableSecurity);

        /// <summary>
        /// Map user to groups, based on the current configuration.
        /// </summary>
        /// <param name="userId">The user.</param>
        /// <param name="groups">The groups.</param>
        /// <returns>Added groups</returns>
        Guid[] AddUserIdToGroups(Guid userId, Guid[] groups);

        /// <summary>
        /// Map user(s) to a group, based on the current configuration.
        /// </summary>
        /// <param name="groupId">The group id.</param>
        /// <param name="users">The users.</param>
        /// <returns>Added users</returns>
        Guid[] AddUsersToGroupId(Guid groupId, Guid[] users);

        /// <summary>
        /// Gets a generated invitation code for a user, based on the current configuration.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <returns>The invitation code.</returns>
        string GetInvitationCodeForUserId(Guid userId);
    }
}
