/*
 * Collects child activities added to or removed from parent activities, grouped first by scenario
 * id and then by parent activity id, into one client message per handler instance that is queued
 * on the first fact.
 */
using Calretec.ExpertEstimation.Domain.Facts.Activities;
using Calretec.ExpertEstimation.Domain.FactHandlers.Base;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Dtos.Activities;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Messages.Activities;
using Calretec.ExpertEstimation.WebServices.Messages.Activities.NestedCollectionDtos;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenActivities.Change
{
	public class QueueMessageToClients : EventHandlerBase, IHandle<ChildActivitiesChanged>
	{
		private bool _messageQueued;
		private readonly Dictionary<Guid, ActivityScenarioDto> _addRemoveActivitiesPerParentIdPerScenarioId = new Dictionary<Guid, ActivityScenarioDto>();

		public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
		{
			
		}

		public void Handle(ChildActivitiesChanged fact)
		{
			if (_messageQueued == false)
			{
				UnitOfWork.QueueMessage(new ChildActivitiesChangedMessage(fact.ProjectId, _addRemoveActivitiesPerParentIdPerScenarioId));
				_messageQueued = true;
			}

			var scenario = _addRemoveActivitiesPerParentIdPerScenarioId.GetOrAdd(fact.ScenarioId);
			// The first change under a parent in a scenario creates its change record; later facts
			// for that parent append to the same one.
			if (!scenario.ParentActivityById.TryGetValue(fact.Activity.Id, out var allChanges))
            {
                allChanges = new ActivityChangedDto();
                scenario.ParentActivityById[fact.Activity.Id] = allChanges;
            }

            // Entries only accumulate: a child added and then removed in two facts appears in both
            // the Added and Removed lists, and one added twice appears twice.
            if (fact.Added.Any())
            {
                allChanges.Added.AddRange(fact.Added.Select(a => new ActivityDto(a)));
            }

            if (fact.Removed.Any())
            {
                allChanges.Removed.AddRange(fact.Removed.Select(a => new ActivityDto(a)));
            }

		}
	}
}
