/*
 * Creates a template calendar calculation results aggregate for each new project and adds it
 * through its repository with this handler's unit of work. Handle passes only the created
 * project's id on to Create.
 */
using System;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationSheetCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsCreated
{
    /// <summary>
    /// TemplateCalendarCalculationResults resolves through the resource calculation sheet results
    /// namespace, the only aggregate namespace imported here.
    /// </summary>
    [AggregateCreator(typeof(TemplateCalendarCalculationResults))]
    public class CreateTheTemplateCalendarCalculationResults : EventHandlerBase, ICreateAnAggregate, IHandle<ProjectCreated>
    {
        private readonly ITemplateCalendarCalculationResultsRepository _resultsRepository;

        public CreateTheTemplateCalendarCalculationResults(IUnitOfWork unitOfWork, ITemplateCalendarCalculationResultsRepository resultsRepository) : base(unitOfWork)
        {
            _resultsRepository = resultsRepository;
        }

        public void Handle(ProjectCreated fact)
        {
            Create(fact.Project.Id);
        }

        public void Create(Guid projectId)
        {
            _resultsRepository.Add(new TemplateCalendarCalculationResults(projectId), UnitOfWork);
        }
    }
}
