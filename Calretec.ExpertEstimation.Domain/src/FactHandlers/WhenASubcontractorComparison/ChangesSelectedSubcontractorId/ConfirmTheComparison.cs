/*
 * Marks a comparison as confirmed whenever its selected subcontractor changes. It loads the
 * project's comparisons for write through the unit of work and calls SetIsConfirmed on the
 * matching one.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using JetBrains.Annotations;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenASubcontractorComparison.ChangesSelectedSubcontractorId
{
	public class ConfirmTheComparison : EventHandlerBase, IHandle<SubcontractorComparisonSelectedSubcontractorIdChanged>
	{
		private readonly ISubcontractorComparisonRepository _subcontractorComparisonRepository;

		public ConfirmTheComparison([NotNull] IUnitOfWork unitOfWork, [NotNull] ISubcontractorComparisonRepository subcontractorComparisonRepository)
			: base(unitOfWork)
		{
			_subcontractorComparisonRepository = subcontractorComparisonRepository;
		}

		public void Handle(SubcontractorComparisonSelectedSubcontractorIdChanged fact)
		{
			// Single throws if the id is missing or appears more than once, so a fact for an
			// unknown comparison fails this handler. GetForWrite ties the loaded aggregate to this
			// unit of work.
			var comparison = _subcontractorComparisonRepository.GetForWrite(fact.ProjectId, UnitOfWork).Comparisons.Single(c => c.Id == fact.SubcontractorComparisonId);
			comparison.SetIsConfirmed(fact.ProjectId, true);
		}
	}
}
