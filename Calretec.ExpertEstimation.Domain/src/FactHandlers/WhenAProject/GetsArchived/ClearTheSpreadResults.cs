/*
 * When a project is archived, registers a newly constructed SpreadResults aggregate carrying the
 * project id as an update on the unit of work.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsArchived
{
	public class ClearTheSpreadResults : ClearWhenProjectGetsArchivedHandlerBase
	{
		public ClearTheSpreadResults(IUnitOfWork unitOfWork) : base(unitOfWork) { }

		public override void Handle(Guid id)
		{
			UnitOfWork.Update(new SpreadResults(id));
		}
	}
}
