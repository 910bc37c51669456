/*
 * When a comparison's items change, this handler reloads the comparison from the project's
 * repository in read mode. It then has the update domain service update cost schedule items, using
 * both the stored comparison and the original item list carried by the fact.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Update;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenASubcontractorComparison.ChangesItems
{
	public class UpdateTheCostScheduleItems : EventHandlerBase, IHandle<SubcontractorComparisonItemsChanged>
	{
		private readonly ISubcontractorComparisonUpdateDomainService _subcontractorComparisonUpdateDomainService;
		private readonly ISubcontractorComparisonRepository _subcontractorComparisonRepository;

		public UpdateTheCostScheduleItems(IUnitOfWork unitOfWork, ISubcontractorComparisonUpdateDomainService subcontractorComparisonUpdateDomainService, ISubcontractorComparisonRepository subcontractorComparisonRepository)
			: base(unitOfWork)
		{
			_subcontractorComparisonUpdateDomainService = subcontractorComparisonUpdateDomainService;
			_subcontractorComparisonRepository = subcontractorComparisonRepository;
		}

		public void Handle(SubcontractorComparisonItemsChanged fact)
		{
			// FirstOrDefault yields null if the id is not among the project's comparisons, and
			// that null is passed on unchanged. ConfirmTheComparison uses Single instead.
			// GetForRead does not take the unit of work.
			var comparison = _subcontractorComparisonRepository.GetForRead(fact.ProjectId).Comparisons.FirstOrDefault(c => c.Id == fact.SubcontractorComparisonId);
			// OriginalItems comes from the fact and is passed alongside the reloaded comparison,
			// so the service receives both the prior item list and the comparison as stored.
			_subcontractorComparisonUpdateDomainService.UpdateCostScheduleItems(fact.ProjectId, comparison, fact.OriginalItems);
		}
	}
}
