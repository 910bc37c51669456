/*
 * Gives each newly created project a node security configuration. The configuration is built from
 * the project id and two fixed boolean arguments, then added through the security configuration
 * repository with the handler's unit of work.
 */
using System;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.SecurityConfigurationAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsCreated
{
    [AggregateCreator(typeof(NodeSecurityConfiguration))]
    public class CreateTheSecurityConfiguration : EventHandlerBase, ICreateAnAggregate, IHandle<ProjectCreated>
    {
        private readonly INodeSecurityConfigurationRepository _nodeSecurityConfigurationRepository;

        public CreateTheSecurityConfiguration(IUnitOfWork unitOfWork, INodeSecurityConfigurationRepository nodeSecurityConfigurationRepository) : base(unitOfWork)
        {
            _nodeSecurityConfigurationRepository = nodeSecurityConfigurationRepository;
        }

        public void Create(Guid projectId)
        {
            // Every project created through this handler, or through a direct Create call, gets
            // true and false for these two constructor arguments. Changing the starting security
            // settings for new projects means changing them here.
            var securityConfig = new NodeSecurityConfiguration(projectId, true, false);

            _nodeSecurityConfigurationRepository.Add(securityConfig, UnitOfWork);
        }

        public void Handle(ProjectCreated fact)
        {
            Create(fact.Project.Id);
        }
    }
}
