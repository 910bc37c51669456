/*
 * When a comparison is added, this handler queues two client messages on the unit of work. The
 * first carries the new comparison as a DTO. The second reports whether the project has any
 * comparisons.
 */
using System.Diagnostics.CodeAnalysis;
using Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.WebServices.Messages.SubcontractorComparisons;
using JetBrains.Annotations;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenASubcontractorComparison.GetsAdded
{
	public class QueueMessageToClients : EventHandlerBase, IHandle<SubcontractorComparisonAdded>
	{
		private readonly ISubcontractorComparisonDtoDomainService _subcontractorComparisonDtoDomainService;

		public QueueMessageToClients([NotNull] IUnitOfWork unitOfWork, [NotNull] ISubcontractorComparisonDtoDomainService subcontractorComparisonDtoDomainService)
			: base(unitOfWork)
		{
			_subcontractorComparisonDtoDomainService = subcontractorComparisonDtoDomainService;
		}

		public void Handle(SubcontractorComparisonAdded fact)
		{
			// The DTO is built from the id by the DTO service rather than from the fact, so it
			// reflects the comparison as that service reads it at this moment.
			UnitOfWork.QueueMessage(new SubcontractorComparisonAddedMessage(fact.ProjectId, _subcontractorComparisonDtoDomainService.ToDto(fact.ProjectId, fact.SubcontractorComparisonId)));
			// This message is queued on every addition. The flag comes from the fact, not from a
			// recount.
			UnitOfWork.QueueMessage(new SubcontractorComparisonsCountChangedMessage(fact.ProjectId, fact.HasSubcontractorComparisons));
		}
	}
}
