/*
 * Builds the client message for reinserted comparisons and hands it to the
 * MessageQueueingEventHandler base. Each reinserted comparison is turned into a DTO by id through
 * the DTO domain service.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Messages.SubcontractorComparisons;
using JetBrains.Annotations;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenASubcontractorComparison.GetsReinserted
{
	public sealed class QueueMessageToClients : MessageQueueingEventHandler<SubcontractorComparisonsReinserted, SubcontractorComparisonsReinsertedMessage>
	{
		private readonly ISubcontractorComparisonDtoDomainService _subcontractorComparisonDtoDomainService;

		public QueueMessageToClients([NotNull] IUnitOfWork unitOfWork, [NotNull] ISubcontractorComparisonDtoDomainService subcontractorComparisonDtoDomainService)
			: base(unitOfWork)
		{
			_subcontractorComparisonDtoDomainService = subcontractorComparisonDtoDomainService;
		}

		protected override SubcontractorComparisonsReinsertedMessage CreateMessage(SubcontractorComparisonsReinserted fact)
		{
			// The fact's comparison objects supply only their Id, so the DTO contents come from
			// the service. ToArray runs the lookups once, now. For example, three reinserted
			// comparisons give three ToDto calls and a three-element array, and an empty list
			// gives an empty array.
			var subcontractorComparisons = fact.SubcontractorComparisons.Select(sc => _subcontractorComparisonDtoDomainService.ToDto(fact.ProjectId, sc.Id)).ToArray();
			return new SubcontractorComparisonsReinsertedMessage(fact.ProjectId, subcontractorComparisons);
		}
	}
}
