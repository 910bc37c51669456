using System;

namespace Calretec.ExpertEstimation.Server.Features
{
    /// <summary>
    /// Tasks that execute work whilst registered to a project.
    /// This is a task that can be performed by the server for a given project.
    /// </summary>
    public interface IProjectRegisteredTask
    {
        /// <summary>
        /// Register this instance of this task is interested in a given project.
        /// </summary>
        /// <returns>A subscriber id for this instance.</returns>
        Guid RegisterProjectInterest(Guid projectId);

        /// <summary>
        /// Unregister this instance of this task for the given project. 
        /// </summary>
        /// <param name="subscriberId">The subscriber id specified on registration.</param>
        /// <param name="projectId">The project id specified on registration.</param>
        void UnregisterProjectInterest(Guid subscriberId, Guid projectId);

        /// <summary>
        /// Execute work whilst registered to the project.
        /// </summary>
        /// <typeparam name="TResult">The type of the result.</typeparam>
        /// <param name="work">The work to execute.</param>
        /// <param name="projectId">The id of the project.</param>
        /// <returns>The result of the work.</returns>
        TResult ExecuteRegisteredTask<TResult>(Func<TResult> work, Guid projectId);
    }
}
