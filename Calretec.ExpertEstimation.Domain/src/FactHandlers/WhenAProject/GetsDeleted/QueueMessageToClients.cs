using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsDeleted
{
    /// <summary>
    /// Represents the fact handler which queues a message to the clients that a project has been deleted.
    /// </summary>
    public class QueueMessageToClients : EventHandlerBase,
        IHandle<ProjectDeleted>
    {
        #region Fields

        /// <summary>
        /// Represents whether a message is queued.
        /// </summary>
        private bool _messageQueued;

        /// <summary>
        /// Represents the list of removed project id's.
        /// </summary>
        private readonly List<Guid> _removedProjectIds;

        #endregion

        #region Constructors

        /// <summary>
        /// Instantiate a new instance of QueueMessageToClients with the specified parameters.
        /// </summary>
        /// <param name="unitOfWork">Represents the unit of work.</param>
        public QueueMessageToClients(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
            // The list starts empty and is filled by Handle, one id per deleted project.
            _removedProjectIds = new List<Guid>();
        }

        #endregion

        #region IHandle<ProjectDeleted> Members

        /// <summary>
        /// Handles the specified fact.
        /// </summary>
        /// <param name="fact">Represents the project deleted fact.</param>
        public void Handle(ProjectDeleted fact)
        {
            // Only one message is queued per unit of work, however many projects are deleted in
            // it; this instance lives for one unit of work.
            if (!_messageQueued)
            {
                // The message is given the list itself, not a copy, so ids added after queueing
                // still reach clients; with three deleted projects one message carries all three
                // ids.
                UnitOfWork.QueueMessage(
                    new ProjectDeletedMessage(_removedProjectIds));

                _messageQueued = true;
            }

            // The id is added after queueing on purpose, because the queued message holds a
            // reference to this same list.
            _removedProjectIds.Add(fact.ProjectId);
        }

        #endregion
    }
}
