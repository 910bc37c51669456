/*
 * Gathers archive state changes into one ProjectIsArchivedChangedMessage per handler instance: the
 * first fact creates and queues the message, and each fact then writes its project's flag into the
 * message's map.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsArchived
{
	public class QueueMessageToClients : EventHandlerBase, IHandle<IsArchivedChanged>
	{
		bool _messageQueued;
		ProjectIsArchivedChangedMessage _message;
		public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork) { }

		public void Handle(IsArchivedChanged fact)
		{
			if (!_messageQueued)
			{
				_message = new ProjectIsArchivedChangedMessage();
				UnitOfWork.QueueMessage(_message);
				_messageQueued = true;
			}

			// A repeat fact for the same project overwrites its earlier flag, so the last value
			// wins.
			if (_message.IsArchivedByProjectId.ContainsKey(fact.ProjectId))
			{
				_message.IsArchivedByProjectId[fact.ProjectId] = fact.IsArchived;
			}
			else
			{
				_message.IsArchivedByProjectId.Add(fact.ProjectId, fact.IsArchived);
			}

		}
	}
}
