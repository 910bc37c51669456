/*
 * Runs a server-policies calculation for every project when server policy units change. The
 * project ids are taken from the read view of the project schedule's metadata. The fact's own
 * fields are never read, so only its arrival matters.
 */
using System;
using Calretec.ExpertEstimation.Domain.Facts.ServerPolicies;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenServerPolicies.UnitPoliciesChanged
{
    public class CalculateServerPoliciesForAllProjects : EventHandlerBase, IHandle<ServerPolicyUnitsChangedFact>
    {
        private readonly IProjectScheduleRepository _projectScheduleRepository;
        private readonly ICalculationDomainService _calculationDomainService;
        public CalculateServerPoliciesForAllProjects(IUnitOfWork unitOfWork,
            IProjectScheduleRepository projectScheduleRepository,
            ICalculationDomainService calculationDomainService) : base(unitOfWork)
        {
            _projectScheduleRepository = projectScheduleRepository;
            _calculationDomainService = calculationDomainService;
        }

        public void Handle(ServerPolicyUnitsChangedFact fact)
        {
            // Loops over the metadata keys, so one calculation request goes out per project id.
            // With no projects in the metadata, nothing is invoked.
            foreach (Guid projectId in _projectScheduleRepository.GetForRead().ProjectMetadata.Keys)
            {
                // Each call passes a one-element array, so every project gets only the
                // server-policies calculation.
                _calculationDomainService.InvokeCalculations(projectId, new[]
                {
                    new CalculationDto(ScheduledCalculationType.ServerPolicies)
                });
            }
        }
    }
}
