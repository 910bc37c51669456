/*
 * When a project is archived, registers a newly constructed SpreadGroups aggregate for the project
 * id as an update on the unit of work.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.SpreadGroupsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsArchived
{
	public class ClearTheSpreadGroups : ClearWhenProjectGetsArchivedHandlerBase
	{
		public ClearTheSpreadGroups(IUnitOfWork unitOfWork) : base(unitOfWork) { }

		public override void Handle(Guid id)
		{
			UnitOfWork.Update(new SpreadGroups(id));
		}
	}
}
