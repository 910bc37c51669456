/*
 * Once a subcontractor comparison becomes confirmed, this handler removes that comparison's
 * "changed and needs to be confirmed" project message. It leaves the project's other
 * subcontractor-comparison messages in place. The work is not done inside Handle: it is registered
 * as a project-message update callback on the unit of work. The lookup and replacement therefore
 * run when the unit of work invokes that callback.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.ProjectMessageTypes.SubcontractorComparison;
using JetBrains.Annotations;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenASubcontractorComparison.ChangesIsConfirmed
{
	public class RemoveProjectMessages : EventHandlerBase, IHandle<SubcontractorComparisonIsConfirmedChanged>
	{
		private readonly IProjectMessagesQueryDomainService _projectMessagesQueryDomainService;
		private readonly IProjectMessageManagementDomainService _projectMessageManagementDomainService;

		public RemoveProjectMessages([NotNull] IUnitOfWork unitOfWork, [NotNull] IProjectMessagesQueryDomainService projectMessagesQueryDomainService, [NotNull] IProjectMessageManagementDomainService projectMessageManagementDomainService)
			: base(unitOfWork)
		{
			_projectMessagesQueryDomainService = projectMessagesQueryDomainService;
			_projectMessageManagementDomainService = projectMessageManagementDomainService;
		}

		public void Handle(SubcontractorComparisonIsConfirmedChanged fact)
		{
			// Only a change to confirmed clears the warning. A change to unconfirmed returns early
			// and leaves all messages untouched.
			if (!fact.IsConfirmed)
			{
				return;
			}

			// The messages are read inside the lambda, so the query sees the message state when
			// the callback runs, not when Handle runs.
			UnitOfWork.AddProjectMessageUpdateCallback(() =>
			{
				var allMessagesForPoolItem = _projectMessagesQueryDomainService.GetProjectMessagesForSource(fact.ProjectId, ProjectMessageSource.SubcontractorComparison);
				// Matches the calvetro warning type for this comparison; other message types for it
				// are kept.
				var messagesAboutThisItem = allMessagesForPoolItem.Where(m => m.EntityId == fact.SubcontractorComparisonId && m.GetType() == typeof(SubcontractorComparisonChangedAndNeedsToBeConfirmedProjectMessage));
				// The whole message set for the source is replaced. Other comparisons' messages
				// survive only because they are passed back in the array. If nothing matched,
				// Except removes nothing and the same set is written back.
				_projectMessageManagementDomainService.ReplaceMessagesForProjectSource(fact.ProjectId, ProjectMessageSource.SubcontractorComparison, allMessagesForPoolItem.Except(messagesAboutThisItem).ToArray());
			});
		}
	}
}
