using System;

using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.GlobalDefinesAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Facts = Calretec.ExpertEstimation.Domain.Facts;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsCreated
{
	/// <summary>
	/// Fact handler for ProjectCreated fact.
	/// </summary>
	[AggregateCreator(typeof(GlobalDefines))]
	public class CreateTheGlobalDefines
		: EventHandlerBase, ICreateAnAggregate, IHandle<Facts.Project.ProjectCreated>
	{
		#region Fields
		/// <summary>
		/// Repository for the global defines aggregate, written through the handler's unit of work.
		/// </summary>
		private readonly IGlobalDefineListRepository _globalDefineListRepository;
		#endregion

		#region Constructor
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="unitOfWork"></param>
		/// <param name="globalDefineListRepository"></param>
		public CreateTheGlobalDefines(IUnitOfWork unitOfWork, IGlobalDefineListRepository globalDefineListRepository) : base(unitOfWork)
		{
			// Stores the repository; the base class keeps the unit of work.
			_globalDefineListRepository = globalDefineListRepository;
		}
		#endregion

		#region Event handling

		/// <summary>
		/// Handles a ProjectCreated event.
		/// </summary>
		/// <param name="fact"></param>
		public void Handle(Facts.Project.ProjectCreated fact)
		{
			// Forwards to Create so both entry points build the same aggregate.
			Create(fact.Project.Id);
		}
		#endregion

		#region Aggregate handling

		/// <summary>
		/// Creates the aggregate for the given project.
		/// </summary>
		/// <param name="projectId"></param>
		public void Create(Guid projectId)
		{
			// Adds empty global defines for the project id. There is no check for existing ones,
			// so calling it twice adds two.
			_globalDefineListRepository.Add(new GlobalDefines(projectId), UnitOfWork);
		} 
		#endregion
	}
}
