/*
 * Exposes one command that pastes project currencies by handing the whole request to the project
 * properties domain service for the current context's project, run through ExecuteWork.
 */
using System;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Locking;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Dtos.Projects.Query;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Command
{
    public class ProjectCurrencyCommandService : CommandServiceBase, IProjectCurrencyCommandService
    {
        private readonly ICurrentContext _currentContext;
        private readonly IProjectPropertiesDomainService _projectPropertiesDomainService;

        public ProjectCurrencyCommandService(Func<IUnitOfWork> unitOfWorkFactory, ICurrentContext currentContext, IProjectPropertiesDomainService projectPropertiesDomainService, ILockManager lockManager)
            : base(unitOfWorkFactory, lockManager)
        {
            _currentContext = currentContext;
            _projectPropertiesDomainService = projectPropertiesDomainService;
        }

        public PasteProjectCurrenciesResponse PasteProjectCurrencies(PasteProjectCurrenciesRequest request)
        {
            // The value ExecuteWork returns is discarded, and a new empty response is built
            // instead, so nothing produced by the domain call reaches the client.
            ExecuteWork(() => _projectPropertiesDomainService.UpdateProjectCurrencies(_currentContext.ProjectId, request));
            return new PasteProjectCurrenciesResponse();
        }
    }
}
