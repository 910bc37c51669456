/*
 * Runs an action for an archived project while no run for that project id is already in progress.
 * A lock-guarded dictionary holds the ids in flight. The callback handed to
 * ServerTaskHelpers.RunAndCatchExceptions removes the id, so a later call for the same project can
 * start again, and each returned task is kept in a list.
 */
using Calretec.ExpertEstimation.Utils;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Calretec.ExpertEstimation.Domain.Services.API.APIv2
{
    /// <summary>
    /// Starts the rehydration of an archived project once, while no rehydration for that project is running
    /// </summary>
    public static class ProjectRehydrationManager
    {
        public static void RehydrateArchivedProject(Guid projectId, Action action)
        {
            // The test and the add share one lock, so two concurrent callers for one id cannot
            // both start the action.
            lock (_rehydrationCompleteByProjectId)
            {
                if (_rehydrationCompleteByProjectId.ContainsKey(projectId))
                {
                    return;
                }
                _rehydrationCompleteByProjectId.Add(projectId, false);
            }
            var rehydrationTask = ServerTaskHelpers.RunAndCatchExceptions(
                action,
                (task) =>
                {
                    lock (_rehydrationCompleteByProjectId)
                    {
                        _rehydrationCompleteByProjectId.Remove(projectId);
                    }
                });
            // The task list has its own lock, apart from the dictionary's.
            lock (_runningRehydrationTasks)
            {
                _runningRehydrationTasks.Add(rehydrationTask);
            }
        }

        private static readonly Dictionary<Guid, bool> _rehydrationCompleteByProjectId = new Dictionary<Guid, bool>();

        private static readonly List<Task> _runningRehydrationTasks = new List<Task>();
    }
}
