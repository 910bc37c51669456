/*
 * Whenever a project's folder assignment changes, asks the unit of work to republish privileges on
 * completion rather than immediately.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.FolderAssignmentChange
{
	public class RepublishPrivileges : EventHandlerBase, IHandle<ProjectUseOfFolderChanged>
	{
		public RepublishPrivileges(IUnitOfWork unitOfWork) : base(unitOfWork) { }

		public void Handle(ProjectUseOfFolderChanged fact)
		{
			UnitOfWork.PublishPrivilegesOnCompletion();
		}
	}
}
