/*
 * When a project is archived, registers a newly constructed TemplateCalendarCalculationResults
 * aggregate carrying the project id as an update on the unit of work, via the archive base class.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationSheetCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsArchived
{
	public class ClearTheTemplateCalendarCalculationResults : ClearWhenProjectGetsArchivedHandlerBase
	{
		public ClearTheTemplateCalendarCalculationResults(IUnitOfWork unitOfWork) : base(unitOfWork) { }
		public override void Handle(Guid id)
		{
			UnitOfWork.Update(new TemplateCalendarCalculationResults(id));
		}
	}
}
