/*
 * Collects the folder of each project from every ProjectUseOfFolderChanged fact this instance
 * handles into one map, and queues a single message built from that map on the first fact only.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.FolderAssignmentChange
{
	public class QueueMessageToClient : EventHandlerBase, IHandle<ProjectUseOfFolderChanged>
	{
		private bool _messageQueued;
		private readonly Dictionary<Guid, Guid> _projectFolders = new Dictionary<Guid, Guid>();

		public QueueMessageToClient(IUnitOfWork unitOfWork) : base(unitOfWork) { }

		public void Handle(ProjectUseOfFolderChanged fact)
		{
			// Add throws if the same project id arrives twice for one instance.
			_projectFolders.Add(fact.Project.Id, fact.Project.FolderId);
			if (_messageQueued) return;
			_messageQueued = true;
			UnitOfWork.QueueMessage(new ProjectFolderUsageUpdateMessage(_projectFolders));
		}
	}
}
