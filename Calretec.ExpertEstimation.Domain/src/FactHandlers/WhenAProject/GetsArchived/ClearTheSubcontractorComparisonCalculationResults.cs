/*
 * When a project is archived, registers a newly constructed
 * SubcontractorComparisonCalculationResults aggregate carrying the project id as an update on the
 * unit of work, through the shared archive base class.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.SubcontractorComparisonCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsArchived
{
	public class ClearTheSubcontractorComparisonCalculationResults : ClearWhenProjectGetsArchivedHandlerBase
	{
		public ClearTheSubcontractorComparisonCalculationResults(IUnitOfWork unitOfWork) : base(unitOfWork) { }

		public override void Handle(Guid id)
		{
			UnitOfWork.Update(new SubcontractorComparisonCalculationResults(id));
		}
	}
}
