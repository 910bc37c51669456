using System;
using Calretec.ExpertEstimation.Domain.Entities.TodoListAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsArchived
{
	public class ClearTheTodoList : ClearWhenProjectGetsArchivedHandlerBase
	{
		public ClearTheTodoList(IUnitOfWork unitOfWork) : base(unitOfWork) { }
		public override void Handle(Guid projectId)
		{
			UnitOfWork.Update(new TodoList(projectId));
		}
	}
}
