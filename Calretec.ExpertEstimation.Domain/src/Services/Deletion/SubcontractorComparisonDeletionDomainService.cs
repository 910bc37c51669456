/*
 * Removes comparisons from a project, or subcontractors from one comparison, and wraps each
 * returned item as a reinsert model in a response. Loading goes through the repository and the
 * base class's unit of work; this class only turns ids into arrays and maps results.
 */
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Bases;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ReInsert;
using Calretec.ExpertEstimation.WebServices.SubcontractorComparison;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Deletion
{
	public sealed class SubcontractorComparisonDeletionDomainService : SubcontractorComparisonDomainServiceBase,
		ISubcontractorComparisonDeletionDomainService
	{
		public SubcontractorComparisonDeletionDomainService( IUnitOfWork unitOfWork,
			ISubcontractorComparisonRepository repository )
			: base( unitOfWork, repository )
		{
		}

		public RemoveComparisonsResponse RemoveComparisons(Guid projectId, IReadOnlyCollection<Guid> ids)
		{
			// The comparisons are loaded for writing within the shared unit of work, so the
			// removal acts on that instance; each item it returns becomes one reinsert model.
			var comparisons = SubcontractorComparisonRepository.GetForWrite(projectId, UnitOfWork).RemoveComparisons(ids.ToArray());

			return new RemoveComparisonsResponse
			{
				ReinsertModels = comparisons.Select(c => new SubcontractorComparisonReinsertModel(c)).ToArray()
			};
		}

		public RemoveSubcontractorsResponse RemoveSubcontractors(Guid projectId, Guid subcontractorComparisonId, IReadOnlyCollection<Guid> ids)
		{
			// The project id is passed to the removal itself as well as being used to locate the
			// comparison.
			var removedSubcontractors = GetSubcontractorComparison(projectId, subcontractorComparisonId).RemoveSubcontractors(projectId, ids.ToArray());

			return new RemoveSubcontractorsResponse
			{
				RemovedSubcontractors = removedSubcontractors.Select(s => new SubcontractorReinsertModel(s)).ToArray()
			};
		}
	}
}
