/*
 * Declares project calculation operations. They compute external project resources, run a batch of
 * CalculationDto items or one ScheduledCalculationType over chosen ids, and report which scheduled
 * calculation types a project has.
 */
using System;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Project;

namespace Calretec.ExpertEstimation.Domain.Services
{
    public interface ICalculationDomainService
    {
        CalculateExternalProjectResourcesResponse CalculateExternalProjectResources(Guid projectId);
        /// <summary>
        /// The batch form takes an array of CalculationDto. The single form takes one calculation
        /// type plus the ids it targets.
        /// </summary>
        InvokeCalculationsResponse InvokeCalculations(Guid projectId, CalculationDto[] calculations);
        InvokeCalculationResponse InvokeCalculation(Guid projectId, ScheduledCalculationType calculationType, Guid[] ids);

        ScheduledCalculationType[] GetScheduledCalculationTypes(Guid projectId);
        /// <summary>
        /// Both the request and response types are fully qualified from the Dtos.Projects.Query
        /// namespace.
        /// </summary>
        Calretec.ExpertEstimation.Dtos.Projects.Query.HasScheduledCalculationResponse HasScheduledCalculation(Guid projectId, Calretec.ExpertEstimation.Dtos.Projects.Query.HasScheduledCalculationsRequest request);
    }
}
