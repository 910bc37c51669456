/*
 * Tells each project that links to this one about a change to its other resource type title. The
 * schedule query service supplies the linking project ids, and one message per linker is queued on
 * the unit of work, carrying the linker's id, this project's id and the new title.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.ChangesTheOtherResourceTypeTitle
{
	public class QueueMessageToProjectsThaLinkToThisProject : EventHandlerBase, IHandle<OtherResourceTypeTitleChanged>
	{
		private readonly IProjectScheduleQueryDomainService _projectScheduleQueryDomainService;
		public QueueMessageToProjectsThaLinkToThisProject(IUnitOfWork unitOfWork, IProjectScheduleQueryDomainService projectScheduleQueryDomainService) : base(unitOfWork)
		{
			_projectScheduleQueryDomainService = projectScheduleQueryDomainService;
		}
		public void Handle(OtherResourceTypeTitleChanged fact)
		{
			var projectsThatLink = _projectScheduleQueryDomainService.GetProjectsThatLinkToAProject(fact.ProjectId);
			// When no project links here, nothing is queued at all.
			foreach (var projectId in projectsThatLink)
				UnitOfWork.QueueMessage(new LinkedProjectOtherResourceTypeTitleChangedMessage(projectId, fact.ProjectId,
					fact.NewOtherResourceTypeTitle));
		}
	}
}
