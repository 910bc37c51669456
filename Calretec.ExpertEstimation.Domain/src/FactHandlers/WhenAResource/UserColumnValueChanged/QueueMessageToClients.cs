/*
 * Sends resource user-defined column values to clients in one
 * ResourceUserColumnValuesChangedMessage per handler instance. The single-value and multi-value
 * facts both route into one private method, so either kind of change fills the same dictionary.
 */
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;
using Calretec.ExpertEstimation.WebServices.Messages.Resource.NestedCollectionDtos;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.UserColumnValueChanged
{
	public class QueueMessageToClients : EventHandlerBase, IHandle<ResourceUserColumnValueChanged>, IHandle<ResourceUserColumnValuesChanged>
	{
		private bool _messageQueued;
		private readonly Dictionary<Guid, UserDefinedColumnValuesDto> _columnValuesByResourceId = new Dictionary<Guid, UserDefinedColumnValuesDto>();

		public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
		{
		}
		
		public void Handle(ResourceUserColumnValueChanged fact)
		{
			QueueMessage(fact.ProjectId, fact.Resource.Id, fact.Resource.UserColumnValues);
		}
		public void Handle(ResourceUserColumnValuesChanged fact)
		{
			QueueMessage(fact.ProjectId, fact.Resource.Id, fact.Resource.UserColumnValues);
		}

		/// <summary>
		/// The first call queues the message with the shared dictionary. Every call then replaces
		/// the resource's entry with a DTO built from the resource's UserColumnValues, so the
		/// latest values per resource win.
		/// </summary>
		private void QueueMessage(Guid projectId, Guid resourceId, Dictionary<Guid, string> userDefinedColumnValues)
		{
			if (!_messageQueued)
			{
				UnitOfWork.QueueMessage(new ResourceUserColumnValuesChangedMessage(projectId)
				{
					ColumnValuesByResourceId = _columnValuesByResourceId
				});

				_messageQueued = true;
			}

			_columnValuesByResourceId[resourceId] = new UserDefinedColumnValuesDto(userDefinedColumnValues);
		}
	}
}
