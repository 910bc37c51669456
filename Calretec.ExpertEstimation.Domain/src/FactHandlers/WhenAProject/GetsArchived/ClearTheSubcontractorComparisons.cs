/*
 * When a project is archived, registers a newly constructed SubcontractorComparisons aggregate
 * carrying the project id as an update on the unit of work.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.SubcontractorComparisonsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsArchived
{
	public class ClearTheSubcontractorComparisons : ClearWhenProjectGetsArchivedHandlerBase
	{
		public ClearTheSubcontractorComparisons(IUnitOfWork unitOfWork) : base(unitOfWork) { }

		public override void Handle(Guid id)
		{
			UnitOfWork.Update(new SubcontractorComparisons(id));
		}
	}
}
