/*
 * On a change of selected subcontractor, this handler passes the project id and comparison id to
 * the update domain service so that the new selection is applied.
 */
using Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Update;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenASubcontractorComparison.ChangesSelectedSubcontractorId
{
	public class UpdateTheCostScheduleItemsAndResources : EventHandlerBase, IHandle<SubcontractorComparisonSelectedSubcontractorIdChanged>
	{
		private readonly ISubcontractorComparisonUpdateDomainService _updateDomainService;

		public UpdateTheCostScheduleItemsAndResources(IUnitOfWork unitOfWork, ISubcontractorComparisonUpdateDomainService updateDomainService)
			: base(unitOfWork)
		{
			_updateDomainService = updateDomainService;
		}

		public void Handle(SubcontractorComparisonSelectedSubcontractorIdChanged fact)
		{
			// Only ids are passed. The fact's other data is not used here, so the service must
			// find the comparison itself.
			_updateDomainService.ApplySelectedSubcontractor(fact.ProjectId, fact.SubcontractorComparisonId);
		}
	}
}
