using System;
using System.Collections.Generic;

using JetBrains.Annotations;

using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;

namespace Calretec.ExpertEstimation.Domain.Services.Check.LinkedProjectAccess
{
    /// <summary>
    /// Checks whether a project may reach the projects it links to, by a single link or by the
    /// whole list.
    /// </summary>
    public interface ILinkProjectAccessCheckerDomainService
    {
        /// <param name="projectId">ID of project whose linked projects list we're checking</param>
        /// <param name="linkedProjectId">ID of the linked project whose access we're checking</param>
        /// <param name="linkedProjectPasswordHash">The plaintext password the user has provided for the linked project</param>
        bool CheckAccessToLinkedProject(Guid projectId, Guid linkedProjectId, [CanBeNull] string linkedProjectPasswordHash);
        /// <summary>
        /// Returns nothing, so a failed check can only show itself through the implementation, not
        /// a return value.
        /// </summary>
        void CheckAccessToLinkedProjects(Guid projectId);
        /// <summary>
        /// Works on loaded Project entities rather than ids, and the password is optional and
        /// defaults to null.
        /// </summary>
        bool CheckLinkedProjectAccess(Project project, Project linkedProject, [CanBeNull] string linkedProjectPassword = null);
        
        /// <summary>
        /// Retrieve a list of Ids for the linked projects which do not allow increased access with a blank password.
        /// </summary>
        /// <param name="linkedProjectPasswordLookup">
        /// A map of linked project password hashes used to gain access to linked projects that allow elevated access
        /// </param>
        /// <returns>
        /// A list of the linked project ids which do not allow elevated access and must share their password hash
        /// </returns>
        List<Guid> GetInvalidLinkedProjectIds(Guid projectId, [CanBeNull] Dictionary<Guid, string> linkedProjectPasswordLookup = null);
    }
}
