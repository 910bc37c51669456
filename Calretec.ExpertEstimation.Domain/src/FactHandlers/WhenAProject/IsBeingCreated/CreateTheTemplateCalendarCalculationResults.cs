/*
 * Creates an empty TemplateCalendarCalculationResults aggregate for a project during
 * ProjectBeingCreated. Handle only passes the fact's project id on to Create.
 */
using System;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationSheetCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.IsBeingCreated
{
    [AggregateCreator(typeof(TemplateCalendarCalculationResults))]
    public class CreateTheTemplateCalendarCalculationResults : EventHandlerBase, ICreateAnAggregate, IHandle<ProjectBeingCreated>
    {
        private readonly ITemplateCalendarCalculationResultsRepository _resultsRepository;

        public CreateTheTemplateCalendarCalculationResults(IUnitOfWork unitOfWork, ITemplateCalendarCalculationResultsRepository resultsRepository) : base(unitOfWork)
        {
            _resultsRepository = resultsRepository;
        }


        public void Handle(ProjectBeingCreated fact)
        {
            Create(fact.ProjectId);
        }

        /// <summary>
        /// Create is exposed through ICreateAnAggregate, so the results aggregate can also be
        /// created for a given project id without the fact. The new aggregate is keyed by that id
        /// and added through the repository within the handler's unit of work.
        /// </summary>
        public void Create(Guid projectId)
        {
            _resultsRepository.Add(new TemplateCalendarCalculationResults(projectId), UnitOfWork);
        }
    }
}
