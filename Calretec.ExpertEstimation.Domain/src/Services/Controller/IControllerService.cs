using System;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Interfaces;

/*
 * Controller services provide an interface between an outside user and calls the appropriate services to retrieve and modify data.
 * As such, they should not contain any logic apart from calls to the appropriate services.
 *
 *
 *                       Frontend <------+
 *                          ^            |
 *                          |            |
 *                          |            |
 *                          v            |
 *                      Controllers      |
 *                          ^            |
 *                          |            |
 *                          |            |
 *                          v            |
 *                   Controller services |
 *                          ^            |
 *                          |            |
 *                          |            |
 *                          v            |
 *                     Domain Services   |
 *                          ^            |
 *                          |            |
 *                          |            |
 *                          v            |
 *            Infrastructure (Repositories or DAO)
 */

namespace Calretec.ExpertEstimation.Domain.Services.Controller
{
    /// <summary>
    /// Returns nothing, so a failed check can only show itself through the implementation, not a
    /// return value. Holds calls only and no logic, as the comment above says. Each item type must
    /// be IIdentifiable so that Remove can find items by id.
    /// </summary>
    public interface IControllerService<T>
    where T : IIdentifiable
    {
        /// <summary>
        /// Returns every item stored for the given project ID.
        /// </summary>
        /// <param name="projectId">The ID of the project</param>
        /// <param name="doNotCache">
        ///     When this is true, we will skip caching or retrieving from the cache.
        ///     This should be true if we are calling from a child change listener as we may otherwise return the wrong data or cause recursive loops.
        /// </param>
        /// <returns>An array of all items for the given project</returns>
        T[] GetForRead(Guid projectId, bool doNotCache = false);

        /// <summary>
        /// Returns every item stored for the given project ID.
        /// </summary>
        /// <param name="projectId">The ID of the project</param>
        /// <param name="unitOfWork">The unit of work to be committed when ready.</param>
        /// <returns>An array of all items for the given project</returns>
        T[] GetForWrite(Guid projectId, IUnitOfWork unitOfWork);

        /// <summary>
        /// Creates new item in project repository. Also applies validation
        /// - check if project exist,
        /// - check if data is valid (no possible duplicates in frontend table etc.)
        /// </summary>
        /// <param name="models">Collection of new item models</param>
        void Add(Guid projectId, params T[] models);
        
        /// <summary>
        /// Removes specified item from project. Also apply validation
        /// - check if project exist
        /// - check if project not readonly
        /// </summary>
        /// <param name="ids">Collection of ids of items to remove</param>
        T[] Remove(Guid projectId, params Guid[] ids);
    }

    /// <summary>
    /// Adds a result cache to the base contract. A write to the cache must be followed by
    /// UpdateLastCalculatedOnWriteBack, otherwise the last-calculated date goes stale.
    /// </summary>
    public interface IResultControllerService<T>
        : IControllerService<T>
        where T : IIdentifiable
    {
        /// <summary>
        /// Updates the tracking info for the last calculated on date for this cached objects list.
        /// This must be called any time we write to the cache for a cached object's list so that
        /// we can track when the items of the list were last written.
        /// </summary>
        void UpdateLastCalculatedOnWriteBack();

        /// <summary>
        /// Replace is offered alongside Add and Remove, so cached results can be rewritten as a set
        /// without removing them first.
        /// </summary>
        void Replace(Guid projectId, params T[] models);
    }
}
