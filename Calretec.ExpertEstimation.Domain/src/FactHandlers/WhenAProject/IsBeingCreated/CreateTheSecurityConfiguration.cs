/*
 * Sets up project security when a project is being created: Handle passes the ProjectBeingCreated
 * fact's ProjectId to Create, which hands it to the domain service's CreateProjectSecurity instead
 * of adding an aggregate through a repository.
 */
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.SecurityConfigurationAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.ImportExport;
using System;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.IsBeingCreated
{
    [AggregateCreator(typeof(NodeSecurityConfiguration))]
    public class CreateTheSecurityConfiguration : EventHandlerBase, ICreateAnAggregate, IHandle<ProjectBeingCreated>
    {
        /// <summary>
        /// Holds the constructor parameter named nodeSecurityConfigurationRepository, which is
        /// typed as IImportProjectScheduleDomainService.
        /// </summary>
        private readonly IImportProjectScheduleDomainService _importProjectScheduleDomainService;

        public CreateTheSecurityConfiguration(
            IUnitOfWork unitOfWork,            
            IImportProjectScheduleDomainService nodeSecurityConfigurationRepository
        ) : base(unitOfWork)
        {
            _importProjectScheduleDomainService = nodeSecurityConfigurationRepository;
        }

        public void Create(Guid projectId)
        {
            // UnitOfWork is not passed here, so how the security records are stored is up to the
            // domain service, although the attribute lists NodeSecurityConfiguration as the
            // created aggregate.
            _importProjectScheduleDomainService.CreateProjectSecurity(projectId);            
        }

        public void Handle(ProjectBeingCreated fact)
        { 
            Create(fact.ProjectId);
        }
    }
}
