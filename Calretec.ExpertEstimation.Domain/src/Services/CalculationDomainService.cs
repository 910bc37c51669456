/*
 * Turns calculation requests for a project into entries scheduled on the unit of work, and answers
 * queries about what is already scheduled by reading the project's stored calculation record.
 * Every invoke method goes through InvokeCalculations, so scheduling behaves the same from any
 * entry point. The query methods only read, and they treat a missing record as nothing scheduled.
 */
using System;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Projects.Query;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.CalculationAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Project;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services
{
    public class CalculationDomainService : DomainServiceThatWritesAggregates, ICalculationDomainService
    {
        /// <summary>
        /// Read-only source of the stored calculation record, used only by the two query methods.
        /// </summary>
        private readonly IProjectCalculationsRepository _calculationRepository;

        public CalculationDomainService(IUnitOfWork unitOfWork, IProjectCalculationsRepository calculationRepository) :
            base(unitOfWork) =>
            _calculationRepository = calculationRepository;

        /// <summary>
        /// Schedules one entry per DTO, in array order. An empty array schedules nothing but still
        /// returns a response, which carries no data.
        /// </summary>
        public InvokeCalculationsResponse InvokeCalculations(Guid projectId, CalculationDto[] calculations)
        {
            foreach (var c in calculations)
                UnitOfWork.ScheduleCalculation(projectId, c.CalculationType, c.Ids.ToArray(), true);

            return new InvokeCalculationsResponse();
        }

        public CalculateExternalProjectResourcesResponse CalculateExternalProjectResources(Guid projectId)
        {
            // The three types are scheduled in this order, each built from its type alone.
            InvokeCalculations(projectId,
                new[]
                {
                    new CalculationDto(ScheduledCalculationType.DirectCostSchedule),
                    new CalculationDto(ScheduledCalculationType.Resources),
                    new CalculationDto(ScheduledCalculationType.OverheadCostSchedule)
                });

            return new CalculateExternalProjectResourcesResponse();
        }

        public InvokeCalculationResponse InvokeCalculation(Guid projectId, ScheduledCalculationType calculationType,
            Guid[] ids)
        {
            // Wraps the single request in a one-element array so it takes the shared scheduling
            // path.
            InvokeCalculations(projectId, new[] { new CalculationDto(calculationType, ids.ToList()) });
            return new InvokeCalculationResponse();
        }

        public ScheduledCalculationType[] GetScheduledCalculationTypes(Guid projectId)
        {
            ProjectCalculations calculations = _calculationRepository.GetForRead(projectId, false);

            // A project with no stored record yields an empty array rather than null; otherwise
            // the scheduled types are the keys of CalculationContexts.
            return calculations == null
                ? Array.Empty<ScheduledCalculationType>()
                : calculations.CalculationContexts.Select(c => c.Key).ToArray();
        }

        public HasScheduledCalculationResponse HasScheduledCalculation(Guid projectId,
            HasScheduledCalculationsRequest request)
        {
            ProjectCalculations calculations = _calculationRepository.GetForRead(projectId, false);

            // True only when a context exists for the type and either that context lists no ids,
            // which counts as covering any id, or its ids include request.Id. For example, ids [A,
            // B] with request id C gives false.
            bool result = calculations != null &&
                          calculations.CalculationContexts.ContainsKey(request.CalculationType) &&
                          (calculations.CalculationContexts[request.CalculationType].Ids.IsNullOrEmpty() ||
                           calculations.CalculationContexts[request.CalculationType].Ids
                               .Contains(request.Id));

            return new HasScheduledCalculationResponse { Result = result };
        }
    }
}
