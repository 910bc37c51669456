/*
 * Base for archive clean-up handlers: it takes every IsArchivedChanged fact but calls the
 * subclass's Handle(Guid) with the project id only when the project became archived; unarchiving
 * does nothing.
 */
using System;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsArchived
{
	public abstract class ClearWhenProjectGetsArchivedHandlerBase : EventHandlerBase, IHandle<IsArchivedChanged>
	{
		public abstract void Handle(Guid id);
		protected ClearWhenProjectGetsArchivedHandlerBase(IUnitOfWork unitOfWork) : base(unitOfWork) { }

		public void Handle(IsArchivedChanged fact)
		{
			if (fact.IsArchived)
			{
				Handle(fact.ProjectId);
			}
		}
	}
}
