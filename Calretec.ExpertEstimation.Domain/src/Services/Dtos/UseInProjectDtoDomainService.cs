/*
 * Builds the DTOs that show how much of a resource or matrix item a project uses and what that use
 * is worth. The EstimatedCosts overloads look up the project's quantity and compute the value as
 * quantity times rate. The resource path delegates to the overload that takes the quantity
 * directly, which also adds escalation and splits the value by resource type. All arithmetic uses
 * nullable decimals, so a missing quantity or rate leaves the value null rather than zero.
 */
using Calretec.ExpertEstimation.Domain.Entities.EstimatedCostsAggregate;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using static Calretec.ExpertEstimation.Constants.CommonConstants;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
    public class UseInProjectDtoDomainService :
        DomainService,
        IUseInProjectDtoDomainService
    {
        public ResourceUseInProjectDto ToDto(
            Guid projectId,
            Guid resourceId,
            decimal? calculatedRate,
            EstimatedCosts estimatedCosts,
            IDictionary<Guid, IResourceCalculationResult> resourceResultsById,
            decimal? escalationValue = 0,
            bool doNotCache = false)
        {
            // The quantity is null when there are no estimated costs or no resource usage.
            var useInProject = estimatedCosts?.ProjectEstimatedCosts.ResourceUsage?.GetQuantity(resourceId);

            return ToDto(
                projectId,
                resourceId,
                calculatedRate,
                useInProject,
                resourceResultsById,
                escalationValue,
                doNotCache);
        }

        public ResourceUseInProjectDto ToDto(
            Guid projectId,
            Guid resourceId,
            decimal? calculatedRate,
            decimal? useInProject,
            IDictionary<Guid, IResourceCalculationResult> resourceResultsById,
            decimal? escalationValue,
            bool doNotCache)
        {
            // A resource without a calculation result produces no DTO at all.
            if (!resourceResultsById.TryGetValue(resourceId, out var resourceCalculationResult))
            {
                return null;
            }

            // Nullable arithmetic makes ValueInProject null when either the quantity or the rate
            // is null. A null escalation also makes the escalated value null.
            var result = new ResourceUseInProjectDto
            {
                Id = resourceId,
                UseInProject = useInProject,
                ValueInProject = useInProject * calculatedRate,
                EscalationValue = escalationValue,
                ValueInProjectIncEscalation = (useInProject * calculatedRate) + escalationValue,
                ResourceTypeTotals = CreateResourceTypeTotals(resourceCalculationResult, useInProject, resourceResultsById)
            };

            return result;
        }

        private Dictionary<ResourceType, decimal?> CreateResourceTypeTotals(
            IResourceCalculationResult resourceCalculationResult,
            decimal? useInProject,
            IDictionary<Guid, IResourceCalculationResult> resourceResultsById)
        {
            // Every non-group resource type starts as null, so types with no components stay null
            // rather than 0.
            var result = NonGroupResourceTypes
                .ToDictionaryWithCapacity(k => k, a => (decimal?)default);

            // Only components that have a known calculation result and are not of the Group type
            // are counted.
            foreach (var resourceQuantity in resourceCalculationResult.ResourceUsage.ResourceQuantities
                .Where(rq => resourceResultsById.ContainsKey(rq.Key) &&
                    resourceResultsById[rq.Key].ResourceType != ResourceType.Group))
            {
                var resourceResult = resourceResultsById[resourceQuantity.Key];
                if (result.ContainsKey(resourceResult.ResourceType))
                {
                    // A null project quantity is treated as 1. Two labour components at rate 20
                    // with quantity 2 and at rate 5 with quantity 4, with a project quantity of 3,
                    // give 120 + 60 = 180.
                    var resourceValue = resourceResult.CalculatedRate * resourceQuantity.Value * useInProject.GetValueOrDefault(1);
                    // Adding to GetValueOrDefault turns the starting null into 0 on the first
                    // component of each type.
                    result[resourceResult.ResourceType] =
                        resourceValue + result[resourceResult.ResourceType].GetValueOrDefault();
                }
            }

            return result;
        }

        public MatrixItemUseInProjectDto ToDto(
            Guid projectId,
            MatrixItemIdentifier identifier,
            decimal? calculatedRate,
            EstimatedCosts estimatedCosts,
            bool doNotCache = false)
        {
            // The matrix item quantity is found by its identifier, and the value is the same
            // nullable product of quantity and rate.
            var useInProject = estimatedCosts?.ProjectEstimatedCosts.MatrixItemUsage?.GetQuantity(identifier);

            return new MatrixItemUseInProjectDto
            {
                Id = identifier,
                UseInProject = useInProject,
                ValueInProject = useInProject * calculatedRate
            };
        }
    }
}
