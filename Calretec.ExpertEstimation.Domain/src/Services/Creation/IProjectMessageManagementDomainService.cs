/*
 * Manages a project's messages: it replaces the messages for one source, removes those that match
 * a caller's predicate, and reads and updates level configurations held in dictionaries keyed by
 * string.
 */
using System;
using System.Collections.Generic;

using Calretec.ExpertEstimation.ProjectMessageTypes;

namespace Calretec.ExpertEstimation.Domain.Services.Creation
{
    public interface IProjectMessageManagementDomainService
    {
        void ReplaceMessagesForProjectSource(Guid projectId, ProjectMessageSource source, ProjectMessage[] messages);
        /// <summary>
        /// The caller supplies the predicate that decides which messages are removed.
        /// </summary>
        void RemoveSimilarMessages(Guid projectId, Func<ProjectMessage, bool> messagePredicate);
        Dictionary<string, ProjectMessageLevelConfiguration> GetKnownProjectMessageTypesAndDefaultLevels();
        void UpdateProjectMessageLevels(Guid projectId, Dictionary<string, ProjectMessageLevelConfiguration> projectMessageLevels);
    }
}
