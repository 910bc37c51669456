/*
 * Builds a result for each requested resource in a schedule calculation context and stores it back
 * into the context. Calculate walks the requested ids. When asked to, and the project is
 * uncalculated, it makes empty results; otherwise it calls CalculateResource. CalculateResource
 * starts from a copy of the resource's old result when one exists, then hands base resources to
 * the base calculator and group resources to the group calculator. Before a group is calculated,
 * its cost estimate lines are scanned, and each referenced child resource without a new result is
 * calculated first through the same method, so the recursion follows the group hierarchy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.ProjectMessageTypes.CostEstimate;
using Calretec.ExpertEstimation.ProjectMessageTypes.Resource;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Resource
{
    public class ResourceCalculator : IResourceCalculator
    {
        private readonly IGroupResourceCalculator _groupResourceCalculator;
        private readonly IBaseResourceCalculator _baseResourceCalculator;

        public ResourceCalculator()
        {
        }

        public ResourceCalculator(IGroupResourceCalculator groupResourceCalculator, IBaseResourceCalculator baseResourceCalculator)
        {
            _groupResourceCalculator = groupResourceCalculator;
            _baseResourceCalculator = baseResourceCalculator;
        }

        /// <summary>
        /// Returns the ids that went through one of the two branches; a resource skipped in the
        /// empty-result branch is left out. Cancellation is checked before each resource. It
        /// discards the collected ids and yields an empty array, though results already placed in
        /// the context stay there.
        /// </summary>
        public Guid[] Calculate(IResourceScheduleCalculationContext context, bool generateEmptyResultsIfProjectUncalculated = false)
        {
            var resourceIdsWithResults = new List<Guid>();

            foreach (var id in context.ResourceNamesToCalculateById.Keys)
            {
                if (context.HasCalculationBeenCancelled) return Array.Empty<Guid>();

                // Empty results carry only id, name, unit, type and folder from
                // CreateResourceResult, plus the resource's last-modified date as RateLastChanged.
                if (generateEmptyResultsIfProjectUncalculated && !context.ProjectContext.IsCalculated)
                {
                    if (CreateResourceResult(context.GetResource(id)) is ResourceCalculationResult resourceResult)
                    {
                        resourceResult.RateLastChanged = context.ResourceLastModifiedDatesById[id];
                        context.NewResourceCalculationResultsById[id] = resourceResult;
                    }
                    else
                    {
                        continue;
                    }
                }
                else
                {
                    if (context.HasCalculationBeenCancelled) return Array.Empty<Guid>();

                    CalculateResource(context, id);
                }
                
                // Reached after either branch, whether or not CalculateResource stored a result.
                resourceIdsWithResults.Add(id);
            }

            return resourceIdsWithResults.ToArray();
        }

        /// <summary>
        /// Produces and stores one resource's result; an id with no resource does nothing. It is
        /// also called recursively for a group's children, so it can run for a resource that is not
        /// among the ids Calculate iterates.
        /// </summary>
        private void CalculateResource(IResourceScheduleCalculationContext context, Guid resourceId)
        {
            var resource = context.GetResource(resourceId);

            if (resource == null) return;

            // A folder/type mismatch only adds a warning; the calculation still goes ahead.
            if (!ResourceFolderToTypeValidator.ValidateResourceFolderIdAgainstType(context, resource))
            {
                context.ResourceResultProjectMessages.Add(new ResourceFolderIdToTypeMismatchProjectMessage(resource.Name,
                    resource.ResourceType, resource.Id));
            }

            var oldResult = context.GetOldResourceResult(resourceId);

            // Reusing the old result keeps its id, rate and rate-change date, while name, unit and
            // folder come from the current resource.
            var newResult = oldResult == null
                ? CreateResourceResult(resource)
                : CreateResourceResultFromExisting(oldResult, resource);

            // The branch is chosen by ResourceType, but a result is only stored if the runtime
            // types agree as well; otherwise the method returns without storing anything.
            if (resource.ResourceType != ResourceType.Group)
            {
                if (!(resource is IBaseResource baseResource) || !(newResult is BaseResourceCalculationResult baseResult)) return;

                _baseResourceCalculator.CalculateBaseResource(context, baseResource, baseResult);
            }
            else
            {
                if (!(resource is IGroupResource groupResource) || !(newResult is GroupResourceCalculationResult result)) return;

                // Children get their results into the context before the group's own estimate is
                // calculated. The group's last-modified date is passed when the map has it,
                // otherwise null.
                EnsureAllChildResourcesAreCalculated(groupResource, context);

                newResult = _groupResourceCalculator.CalculateGroupResource(groupResource, context, result,
                    context.ResourceLastModifiedDatesById.TryGetValue(groupResource.Id, out var lastModifiedDate)
                        ? (DateTimeOffset?)lastModifiedDate
                        : null);
            }

            // For groups this stores what the group calculator returned, which may be a different
            // object from the one passed in.
            context.AddNewResourceResult(newResult);
        }

        /// <summary>
        /// Only lines with a non-empty ResourceId count, and each distinct id is handled once.
        /// Example: for lines referencing A, A and an unknown B, A is calculated at most once. A
        /// single missing-resource message is raised for B, carrying the first such line's number
        /// and id.
        /// </summary>
        private void EnsureAllChildResourcesAreCalculated(IGroupResource groupResource, IResourceScheduleCalculationContext scheduleCalculationContext)
        {
            var childResourceLines = groupResource.CostEstimate.Lines
                .Where(l => l.ResourceId.HasValue && l.ResourceId.Value != Guid.Empty).ToArray();

            var calculatedChildResources = new HashSet<Guid>();

            var invalidChildResources = new HashSet<Guid>();

            foreach (var line in childResourceLines)
            {
                var calculatedResourceIdForLine = line.ResourceId!.Value;

                if (calculatedChildResources.Contains(calculatedResourceIdForLine) || invalidChildResources.Contains(calculatedResourceIdForLine))
                {
                    continue;
                }

                // Ids not in ResourcesById are remembered as invalid, so later lines with the same
                // id raise no further message.
                if (!scheduleCalculationContext.ResourcesById.ContainsKey(calculatedResourceIdForLine))
                {
                    invalidChildResources.Add(calculatedResourceIdForLine);
                    // The line number and line id are included so the warning points to the calvetro
                    // line in the group's estimate.
                    scheduleCalculationContext.ResourceResultProjectMessages.Add(new CostEstimateLineResourceDoesNotExistProjectMessage(
                        ProjectMessageSource.Resources, ProjectMessageSource.Resources,
                        calculatedResourceIdForLine.ToString(), line.LineNumber, groupResource.Id, groupResource.Name,
                        line.Id));
                    continue;
                }

                // Marked before recursing, so a second line with this id is skipped. A child that
                // already has a new result, from Calculate or from an earlier group, is not
                // recalculated.
                calculatedChildResources.Add(calculatedResourceIdForLine);

                if (!scheduleCalculationContext.NewResourceCalculationResultsById
                        .ContainsKey(calculatedResourceIdForLine))
                {
                    CalculateResource(scheduleCalculationContext, calculatedResourceIdForLine);
                }
            }
        }

        /// <summary>
        /// For a group, copies the old line results, defines and usages into new objects, so the
        /// new calculation fills its own collections rather than the old result's.
        /// </summary>
        private IResourceCalculationResult CreateResourceResultFromExisting(IResourceCalculationResult resourceResult,
            IResource resource)
        {
            if (resourceResult is IGroupResourceCalculationResult result)
            {
                // Select is lazy; the lines are copied when ToList runs on the constructor
                // argument below.
                var lineCalculationResults = result.CostEstimateCalculationResult.LineResults
                    .Select(l =>
                    {
                        var lineResult = new CostEstimateLineCalculationResult
                        {
                            CalculatedNumber = l.CalculatedNumber,
                            CalculatedProduction = l.CalculatedProduction,
                            CalculatedQuantity = l.CalculatedQuantity,
                            CompiledFormula = l.CompiledFormula,
                            FormulaError = l.FormulaError,
                            IsContributingLine = l.IsContributingLine,
                            IsDefineLine = l.IsDefineLine,
                            IsExcluded = l.IsExcluded,
                            IsSummationLine = l.IsSummationLine,
                            LineNumber = l.LineNumber,
                            ResourceQuantity = l.ResourceQuantity,
                            ResourceRate = l.ResourceRate,
                            Total = l.Total,
                            ContributionRate = l.ContributionRate,
                        };

                        // Other implementations of the line interface keep only the fields set
                        // above. Defines, usages and the formula-exclusion flag are copied only
                        // from CostEstimateLineCalculationResult.
                        if (!(l is CostEstimateLineCalculationResult c)) return lineResult;

                        lineResult.LineIsExcludedFromFormulas = c.LineIsExcludedFromFormulas;
                        // Each referenced define is copied into a new ReferencedDefineDto under
                        // the same key.
                        lineResult.ReferencedDefines.AddRange(c.ReferencedDefines.ToDictionary(k => k.Key,
                            v => (IReferenceDefine)new ReferencedDefineDto
                            {
                                Name = v.Value.Name,
                                Description = v.Value.Description,
                                Scope = v.Value.Scope,
                                Reference = v.Value.Reference,
                                Value = v.Value.Value
                            }));

                        lineResult.ResourceUsage.AddQuantities(new[] { c.ResourceUsage }, 1m, false);
                        lineResult.MatrixItemUsage.AddQuantities(new[] { c.MatrixItemUsage }, 1m, 1m);

                        lineResult.ReferencedLineResourceUsage.AddRange(c.ReferencedLineResourceUsage.ToDictionary(k => k.Key,
                            v => new ResourceUsage(new[] {  v.Value },1m, false)
                        ));
                        return lineResult;
                    });

                // The totals' usages are wrapped in new ResourceUsage and MatrixItemUsage objects
                // built from the old ones. The total is carried over, and 0m is passed as the last
                // argument.
                var costEstimateResult = new CostEstimateCalculationResult(
                    new ResourceUsage(new[] { result.CostEstimateCalculationResult.ResourceUsage }, 1m, false),
                    new MatrixItemUsage(new[] { result.CostEstimateCalculationResult.MatrixItemUsage }, 1m),
                    lineCalculationResults.Cast<ICostEstimateLineCalculationResult>().ToList(),
                    result.CostEstimateCalculationResult.Total,
                    0m);

                // TotalExcludingResourcesWithSellRates exists only on the concrete type, so other
                // implementations leave it as the constructor set it.
                if (result.CostEstimateCalculationResult is CostEstimateCalculationResult r)
                {
                    costEstimateResult.TotalExcludingResourcesWithSellRates = r.TotalExcludingResourcesWithSellRates;
                }

                return new GroupResourceCalculationResult(
                    result.Id,
                    resource.Name,
                    resource.Unit,
                    result.CalculatedRate,
                    result.RateLastChanged,
                    null,
                    null,
                    result.BaseQuantity,
                    costEstimateResult,
                    resource.FolderId);
            }

            // A non-group old result must implement IBaseResourceCalculationResult and
            // IResourceCalculationResultSummary, or the casts throw InvalidCastException. Its
            // ResourceCalculationResult and CarbonFactorUsage are passed on as they are, with
            // ResourceType taken from the current resource.
            return new BaseResourceCalculationResult(
                resourceResult.Id,
                resource.Name,
                resource.Unit,
                resource.ResourceType,
                resourceResult.CalculatedRate,
                resourceResult.RateLastChanged,
                null,
                null,
                ((IBaseResourceCalculationResult)resourceResult).ResourceCalculationResult,
                ((IResourceCalculationResultSummary)resourceResult).CarbonFactorUsage,
                resource.FolderId);
        }

        /// <summary>
        /// Starts a blank result: group resources get a group result, and every other resource gets
        /// a base result carrying its ResourceType.
        /// </summary>
        private IResourceCalculationResult CreateResourceResult(IResource resource)
        {
            if (resource is IGroupResource)
            {
                return new GroupResourceCalculationResult(resource.Id, resource.Name, resource.Unit, resource.FolderId);
            }

            return new BaseResourceCalculationResult(resource.Id, resource.Name, resource.Unit, resource.ResourceType, resource.FolderId);
        }
    }
}
