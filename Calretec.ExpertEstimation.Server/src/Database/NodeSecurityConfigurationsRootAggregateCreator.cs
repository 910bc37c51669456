/*
 * Ensures a NodeSecurityConfigurations root aggregate exists, both at startup once repositories
 * are created and on import. If the repository already reports one, nothing happens. Otherwise a
 * new aggregate holding a single configuration keyed by Guid.Empty is added and committed.
 */
using System;
using Autofac;
using Calretec.ExpertEstimation.Domain;
using Calretec.ExpertEstimation.Domain.Entities.SecurityConfigurationAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Server.WindowsService;

namespace Calretec.ExpertEstimation.Server.Database
{
    public class NodeSecurityConfigurationsRootAggregateCreator : Domain.Interfaces.IStartWhenAppStarts, Infrastructure.ImportExportActions.IStartOnImport
    {
        public StartOrder Order => StartOrder.RepositoriesCreated;

        public void Start()
        {
            using var scope = IoC.Container.BeginLifetimeScope();
            var unitOfWork = scope.Resolve<IUnitOfWork>();

            var securityConfigurationsRepo = scope.Resolve<INodeSecurityConfigurationRepository>();

            // This early return lets the method run again, for example after an import, without
            // adding a second root aggregate.
            if (securityConfigurationsRepo.Exists())
            {
                return;
            }

            var rootAggregate = new NodeSecurityConfigurations();

            var configuration = new NodeSecurityConfiguration(Guid.Empty, false, true);
            rootAggregate.AddOrUpdateConfiguration(configuration);

            unitOfWork.Add(rootAggregate);
            // The root aggregate is stored only when this commit runs.
            unitOfWork.Commit();
        }
    }
}
