/*
 * Answers read-only questions about a project's matrices by joining matrix definitions with their
 * stored calculation results, spread results, resource schedule and estimated costs. Each public
 * method loads the aggregates it needs with GetForRead(projectId, false), builds lookups keyed by
 * name or id, and passes the matched entities to the DTO services for mapping. Most methods pair a
 * matrix with its calculation result by matrix name, but GetMatrixCostEstimateTemplateUsages pairs
 * them by matrix id. The class keeps no state between calls apart from the injected collaborators.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.Results;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;
using Calretec.ExpertEstimation.Domain.Entities.MatricesCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public class MatrixQueryDomainService : DomainService, IMatrixQueryDomainService
    {
        private readonly IMatricesRepository _matricesRepository;
        private readonly IMatricesCalculationResultsRepository _matricesCalculationResultsRepository;
        private readonly IMatrixResultsDtoDomainService _matrixResultsDtoDomainService;
        private readonly ISpreadResultsRepository _spreadResultsRepository;
        private readonly IResourcesQueryDomainService _resourcesQueryDomainService;
        private readonly IMatrixDtoDomainService _matrixDtoDomainService;
        private readonly IResourceScheduleRepository _resourceScheduleRepository;
        private readonly IUseInProjectDtoDomainService _useInProjectDtoDomainService;
        private readonly IEstimatedCostsRepository _estimatedCostsRepository;

        public MatrixQueryDomainService
        (
            IMatricesRepository matricesRepository,
            IMatricesCalculationResultsRepository matricesCalculationResultsRepository,
            IMatrixResultsDtoDomainService matrixResultsDtoDomainService,
            ISpreadResultsRepository spreadResultsRepository,
            IResourcesQueryDomainService resourcesQueryDomainService,
            IMatrixDtoDomainService matrixDtoDomainService,
            IResourceScheduleRepository resourceScheduleRepository,
            IUseInProjectDtoDomainService useInProjectDtoDomainService,
            IEstimatedCostsRepository estimatedCostsRepository
        )
        {
            _matricesRepository = matricesRepository;
            _matricesCalculationResultsRepository = matricesCalculationResultsRepository;
            _matrixResultsDtoDomainService = matrixResultsDtoDomainService;
            _spreadResultsRepository = spreadResultsRepository;
            _resourcesQueryDomainService = resourcesQueryDomainService;
            _matrixDtoDomainService = matrixDtoDomainService;
            _resourceScheduleRepository = resourceScheduleRepository;
            _useInProjectDtoDomainService = useInProjectDtoDomainService;
            _estimatedCostsRepository = estimatedCostsRepository;
        }

        /// <summary>
        /// Builds one DTO per matrix. The calculation result is found by matrix name and the spread
        /// result by matrix id, and either is passed as null when it is absent.
        /// </summary>
        public MatrixWithItemsDto[] GetAllForProject(Guid projectId)
        {
            var matrices = _matricesRepository.GetForRead(projectId, false);
            var calculationResults = _matricesCalculationResultsRepository.GetForRead(projectId, false);
            var spreadResults = _spreadResultsRepository.GetForRead(projectId, false);

            // Results are keyed by MatrixName because this method pairs them with matrices through
            // Name, not through Id.
            var matrixCalculationResultsByName = calculationResults.ItemsById.Values.ToDictionaryWithCapacity(r => r.MatrixName);

            // If MatrixSpreadResultsByMatrixId is null, the ?. expression yields null, which is
            // not == true, so null is passed. A missing dictionary is therefore treated the same
            // as a missing entry.
            var matrixWithItemsDtos = matrices.ItemsById.Values
                .Select(m => _matrixDtoDomainService.ToMatrixWithItemsDto(projectId, m, matrixCalculationResultsByName.GetValueOrDefault(m.Name), spreadResults.ProjectSpreadResult.MatrixSpreadResultsByMatrixId?.TryGetValue(m.Id, out var result) == true ? result : null)).ToArray();

            return matrixWithItemsDtos;
        }

        public MatrixResultsDto GetAllResultsForProject(Guid projectId)
        {
            var calculationResults = _matricesCalculationResultsRepository.GetForRead(projectId, false);
            // The cast makes the dictionary's value type the interface rather than the concrete
            // result type.
            var matrixCalculationResultsByName = calculationResults.ItemsById.Values.ToDictionaryWithCapacity(
                r => r.MatrixName, r => (IMatrixCalculationResult)r);
            var matrices = _matricesRepository.GetForRead(projectId, false);
            var matrixResultsDto = _matrixResultsDtoDomainService.ToMatrixResultsDto(
                matrices,
                matrixCalculationResultsByName);
            return matrixResultsDto;
        }

        /// <summary>
        /// Collects the ids of resources referenced by the cost estimate lines of the templates
        /// behind the given matrix items, then turns those ids into names through the resource
        /// schedule. The HashSet removes duplicate ids, so the order of the returned names is not
        /// defined.
        /// </summary>
        public string[] GetResourceNamesUsedBy
            (Guid projectId, List<MatrixItemIdentifier> matrixItemIdentifiers)
        {
            var resourceIds = new HashSet<Guid>();
            var matricesLookup = _matricesRepository.GetForRead(projectId, false)
                .ItemsById.Values.ToDictionaryWithCapacity(i => i.Name);

            matrixItemIdentifiers.GroupBy(i => i.MatrixName).ForEach(matrixGroup =>
            {
                var matrixName = matrixGroup.Key;
                // Identifiers naming an unknown matrix are skipped silently.
                if (!matricesLookup.TryGetValue(matrixName, out var matrix))
                {
                    return;
                }

                var matrixItemLookup = matrix.MatrixItemList.Items.ToDictionaryWithCapacity(i => i.MatrixItemName);
                var templateLookup = matrix.MatrixCostEstimateTemplateList.Items.ToDictionaryWithCapacity(i => i.Id);
                // ToHashSet handles a template only once even when several listed items share it.
                // For example, items A and B on template T add T's resources a single time. Unlike
                // an unknown matrix, an unknown item name or template id makes the indexer throw
                // KeyNotFoundException.
                matrixGroup.Select(id => templateLookup[matrixItemLookup[id.MatrixItemName].MatrixCostEstimateTemplateId]).ToHashSet()
                    .ForEach(template => resourceIds.AddRange(template.CostEstimate.Lines.Where(l => l.ResourceId.IsNotNullOrEmpty()).Select(l => l.ResourceId.Value)));
            });

            var resourceNames = _resourceScheduleRepository.GetForRead(projectId, false).ItemsById.TryGetMany(resourceIds)
                .Select(r => r.Name).ToArray();
            return resourceNames;
        }

        /// <summary>
        /// Returns an empty DTO when the matrix or its calculation result is missing. Otherwise it
        /// returns one usage entry per calculated item that uses the given template.
        /// </summary>
        public MatrixCostEstimateTemplateUsagesDto GetMatrixCostEstimateTemplateUsages
            (Guid projectId, Guid matrixId, Guid matrixTemplateId)
        {
            var matrices = _matricesRepository.GetForRead(projectId, false);
            if (!matrices.ItemsById.TryGetValue(matrixId, out var matrix))
            {
                return new MatrixCostEstimateTemplateUsagesDto();
            }

            // Item ids whose template matches; they filter the calculation results below.
            var relevantMatrixItemIds = matrix.MatrixItemList.Items.Where(mi => mi.MatrixCostEstimateTemplateId == matrixTemplateId).Select(mi => mi.Id).ToHashSet();
            var matrixCalculationResults = _matricesCalculationResultsRepository.GetForRead(projectId, false);
            // Here the calculation results are looked up with matrixId, so a result aggregate item
            // must share its matrix's id.
            if (!matrixCalculationResults.ItemsById.TryGetValue(matrixId, out var matrixCalculationResult))
            {
                return new MatrixCostEstimateTemplateUsagesDto();
            }

            var relevantMatrixItemResults = matrixCalculationResult.Results.Where(r => relevantMatrixItemIds.Contains(r.Id)).ToArray();
            var matrixItemCalculationResultDtos =
                _matrixResultsDtoDomainService.ToMatrixItemCalculationResultDtos(matrix, relevantMatrixItemResults);

            var estimatedCosts = _estimatedCostsRepository.GetForRead(projectId, false);
            var matrixItemUsages = matrixItemCalculationResultDtos.Values
                .Select(dto =>
            {
                // Re-finds the raw result for each DTO by Id. First throws if the DTO ids do not
                // match result ids, and each lookup scans the whole filtered array.
                var matrixItemResult = relevantMatrixItemResults.First(r => r.Id == dto.Id);
                // The project-usage lookup is keyed by matrix name plus item name, taken from the
                // calculation result rather than from the matrix.
                var useInProjectDto = _useInProjectDtoDomainService.ToDto(projectId,
                    new MatrixItemIdentifier(matrixCalculationResult.MatrixName, matrixItemResult.MatrixItemName),
                    matrixItemResult.CalculatedRate, estimatedCosts);
                return new MatrixCostEstimateTemplateUsageDto
                {
                    Usage = useInProjectDto,
                    MatrixItemResult = dto
                };
                
            }).ToList();

            return new MatrixCostEstimateTemplateUsagesDto
            {
                MatrixItemUsages = matrixItemUsages
            };
        }

        /// <summary>
        /// Gathers distinct take-off reference names from three sources for each identifier. These
        /// are the defines referenced by the item's calculated cost estimate, the take-off names of
        /// resources recorded in the item's ResourceUsage, and the take-off names of resources on
        /// its template's lines. Resource names are resolved once, at the end, for the whole set.
        /// </summary>
        public string[] GetTakeOffReferenceName(Guid projectId, List<MatrixItemIdentifier> matrixItemIdentifiers)
        {
            // A null or empty list returns before any repository is loaded.
            if (matrixItemIdentifiers.IsNullOrEmpty())
            {
                return Array.Empty<string>();
            }

            var takeOffReferenceNames = new HashSet<string>();

            var matrixCalculationResultsLookup =
                _matricesCalculationResultsRepository.GetForRead(projectId, false)
                    .ItemsById
                    .Values.ToDictionaryWithCapacity(r => r.MatrixName);

            var matrixLookup = _matricesRepository.GetForRead(projectId, false).ItemsById
                .Values
                .ToDictionaryWithCapacity(i => i.Name);

            var resourcesUsed = new HashSet<Guid>();
            // A cache of item results by item name, kept per matrix object. It is built lazily, so
            // several identifiers in the same matrix build it only once.
            var matrixItemCalculationResultLookup = new Dictionary<IMatrix, Dictionary<string, IMatrixItemCalculationResult>>();
            matrixItemIdentifiers.ForEach(mId =>
            {
                // An identifier is skipped when its matrix has no definition or no calculation
                // result.
                if (!matrixLookup.TryGetValue(mId.MatrixName, out var matrix) ||
                    !matrixCalculationResultsLookup.TryGetValue(mId.MatrixName, out var matrixCalculationResult))
                {
                    return;
                }

                if (!matrixItemCalculationResultLookup.ContainsKey(matrix))
                {
                    matrixItemCalculationResultLookup[matrix] = matrixCalculationResult.Results.ToDictionaryWithCapacity(i => i.MatrixItemName);
                }

                // An item with no calculation result adds nothing, not even its template's
                // resources.
                if (!matrixItemCalculationResultLookup[matrix].TryGetValue(mId.MatrixItemName, out var matrixItemCalculationResult))
                {
                    return;
                }

                takeOffReferenceNames.AddRange(GetTakeOffReferenceNames(matrixItemCalculationResult.CostEstimateCalculationResult));

                resourcesUsed.AddRange(matrixItemCalculationResult.ResourceUsage.Resources);

                // The item is found by name with a linear scan. When it is missing, only the
                // template contribution is skipped; the results already added above remain.
                var matrixItem = matrix.MatrixItemList.Items.FirstOrDefault(mi => mi.MatrixItemName == mId.MatrixItemName);
                if (matrixItem != null)
                {
                    // mustExist is false, so a template id that cannot be resolved only drops
                    // that template's resources.
                    var matrixCostEstimateTemplate = matrix.GetTemplate(matrixItem.MatrixCostEstimateTemplateId, mustExist:false);
                    if (matrixCostEstimateTemplate != null)
                    {
                        var resourceIds = matrixCostEstimateTemplate.CostEstimate.Lines.Where(l => l.ResourceId.IsNotNullOrEmpty())
                            .Select(l => l.ResourceId.Value);
                        resourcesUsed.AddRange(resourceIds);
                    }
                }
            });

            var resourceTakeOffReferenceNames =
                _resourcesQueryDomainService.GetTakeOffReferenceNames(projectId, resourcesUsed);

            takeOffReferenceNames.AddRange(resourceTakeOffReferenceNames);

            return takeOffReferenceNames.ToArray();
        }

        /// <summary>
        /// Returns nothing for a null result. Otherwise it yields the first dot-separated segment
        /// of each take-off define referenced by any line.
        /// </summary>
        private IEnumerable<string> GetTakeOffReferenceNames(ICostEstimateCalculationResult result)
        {
            if(result == null)
            {
                return Array.Empty<string>();
            }
            // Only TakeOffDefine scope counts. Splitting "Walls.Area" gives "Walls", and a name
            // with no dot is returned whole. The query is lazy, so it runs when the caller's
            // AddRange enumerates it.
            var referenceNames = result.LineResults.SelectMany(r => r.ReferencedDefines.Values)
                .Where(d => d.Scope == DefinedValueType.TakeOffDefine)
                .Select(d => d.Name.Split('.')[0]);
            return referenceNames;
        }

    }
}
