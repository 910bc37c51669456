/*
 * Builds matrix DTOs from a matrix entity, either as a flat summary with the attribute and define
 * lock ids or as a full view with attributes, defines, templates and items. Each child conversion
 * is delegated to an injected DTO service, so this class only gathers the inputs and joins them.
 * During item conversion, each item is matched to its cost estimate template by id and to its
 * calculation and spread results by item name. The project's estimated costs are read from the
 * repository to build each item's project-usage data. Calculation and spread results may be
 * absent, which leaves rates empty, while a missing template throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.Results;
using Calretec.ExpertEstimation.Domain.Entities.EstimatedCostsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixAttributes;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixCostEstimateTemplates;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixDefines;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixItems;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos;

public class MatrixDtoDomainService : DomainService, IMatrixDtoDomainService
{
    private readonly IMatrixAttributeDtoDomainService _matrixAttributeDtoDomainService;
    private readonly IMatrixCostEstimateTemplateDtoDomainService _matrixCostEstimateTemplateDtoDomainService;
    private readonly IMatrixItemDtoDomainService _matrixItemDtoDomainService;
    private readonly IMatrixDefineDtoDomainService _matrixDefineDtoDomainService;
    private readonly IUseInProjectDtoDomainService _useInProjectDtoDomainService;
    /// <summary>
    /// Read once per item conversion pass, so that every item's project-usage DTO gets the same
    /// estimated costs object.
    /// </summary>
    private readonly IEstimatedCostsRepository _estimatedCostsRepository;

    public MatrixDtoDomainService(
        IMatrixAttributeDtoDomainService matrixAttributeDtoDomainService,
        IMatrixCostEstimateTemplateDtoDomainService matrixCostEstimateTemplateDtoDomainService,
        IMatrixItemDtoDomainService matrixItemDtoDomainService,
        IMatrixDefineDtoDomainService matrixDefineDtoDomainService,
        IUseInProjectDtoDomainService useInProjectDtoDomainService,
        IEstimatedCostsRepository estimatedCostsRepository)
    {
        _matrixAttributeDtoDomainService = matrixAttributeDtoDomainService;
        _matrixCostEstimateTemplateDtoDomainService = matrixCostEstimateTemplateDtoDomainService;
        _matrixItemDtoDomainService = matrixItemDtoDomainService;
        _matrixDefineDtoDomainService = matrixDefineDtoDomainService;
        _useInProjectDtoDomainService = useInProjectDtoDomainService;
        _estimatedCostsRepository = estimatedCostsRepository;
    }

    /// <summary>
    /// Summary form with no items or results: only the entity's own fields and the two lock ids are
    /// copied.
    /// </summary>
    public MatrixDto ToMatrixDto(Matrix matrix)
    {
        return new MatrixDto
        {
            Id = matrix.Id,
            Name = matrix.Name,
            Description = matrix.Description,
            Unit = matrix.Unit,
            DefaultQuantity = matrix.DefaultQuantity,
            MatrixAttributesLockId = matrix.MatrixAttributeList.LockId,
            MatrixDefinesLockId = matrix.MatrixDefineList.LockId
        };
    }

    /// <summary>
    /// Includes every item of the matrix by passing the ids of all entries in its item list to the
    /// full overload.
    /// </summary>
    public MatrixWithItemsDto ToMatrixWithItemsDto(Guid projectId, IMatrix matrix,
        IMatrixCalculationResult matrixCalculationResult, MatrixSpreadResults matrixSpreadResults)
    {
        return ToMatrixWithItemsDto(projectId, matrix, matrixCalculationResult, matrixSpreadResults,
            matrix.MatrixItemList.Items.Select(i => i.Id).ToList());
    }

    /// <summary>
    /// matrixCalculationResult and matrixSpreadResults may be null, and matrixItemIds chooses which
    /// items are converted into Items.
    /// </summary>
    public MatrixWithItemsDto ToMatrixWithItemsDto(Guid projectId, IMatrix matrix,
        IMatrixCalculationResult matrixCalculationResult, MatrixSpreadResults matrixSpreadResults, List<Guid> matrixItemIds)
    {
        var matrixWithItemsDto = new MatrixWithItemsDto
        {
            ProjectId = projectId,
            Id = matrix.Id,
            Name = matrix.Name,
            Description = matrix.Description,
            Unit = matrix.Unit,
            DefaultQuantity = matrix.DefaultQuantity,
            MatrixAttributesLockId = matrix.MatrixAttributeList.LockId,
            MatrixDefinesLockId = matrix.MatrixDefineList.LockId,
            Attributes = ConvertAttributes(matrix.MatrixAttributeList.Items),
            Defines = ConvertDefines(matrix.MatrixDefineList.Items),
            Templates = ConvertCostEstimateTemplates(matrix.MatrixCostEstimateTemplateList.Items)
        };

        // The null-conditional operators turn a missing calculation or spread result into a null
        // argument. For example, a null matrixSpreadResults skips the ToArray call entirely, and
        // ConvertItems then uses an empty lookup.
        matrixWithItemsDto.Items = ConvertItems(
            projectId,
            matrix.Name,
            matrix.MatrixItemList.Items.ToArray(),
            matrix.MatrixCostEstimateTemplateList.Items.ToArray(),
            matrix.MatrixAttributeList.Items.ToArray(),
            matrixCalculationResult?.Results,
            matrixSpreadResults?.ItemResults.ToArray(),
            matrixItemIds);
        return matrixWithItemsDto;
    }

    private List<MatrixDefineDto> ConvertDefines(IEnumerable<MatrixDefine> defines)
    {
        return defines
            .Select(d => _matrixDefineDtoDomainService.ToDto(d))
            .ToList();
    }

    private List<MatrixAttributeMetadataDto> ConvertAttributes(IEnumerable<MatrixAttribute> attributes)
    {
        return attributes
            .Select(a => _matrixAttributeDtoDomainService.ToDto(a))
            .ToList();
    }

    private List<MatrixCostEstimateTemplateDto> ConvertCostEstimateTemplates(
        IEnumerable<MatrixCostEstimateTemplate> costEstimateTemplates)
    {
        return costEstimateTemplates
            .Select(a => _matrixCostEstimateTemplateDtoDomainService.ToDto(a))
            .ToList();
    }

    private List<MatrixItemDto> ConvertItems(
        Guid projectId,
        string matrixName,
        MatrixItem[] items,
        MatrixCostEstimateTemplate[] templates,
        MatrixAttribute[] attributes,
        List<IMatrixItemCalculationResult> itemResults,
        MatrixItemSpreadResult[] itemSpreadResults,
        List<Guid> matrixItemIds)
    {
        // Fetched before the items are enumerated, so all items share one read of the project's
        // estimated costs.
        var estimatedCosts = _estimatedCostsRepository.GetForRead(projectId);

        // Each lookup is built once per call, and a null input gives an empty dictionary, so an
        // unmatched item gets a null result instead of an exception. Templates are keyed by id,
        // but calculation and spread results are keyed by matrix item name, so items join to their
        // results through their names.
        var templatesById = templates?.ToDictionaryWithCapacity(template => template.Id)
                            ?? new Dictionary<Guid, MatrixCostEstimateTemplate>();
        var itemResultsById = itemResults?.ToDictionaryWithCapacity(itemResult => itemResult.MatrixItemName)
                              ?? new Dictionary<string, IMatrixItemCalculationResult>();
        var itemSpreadResultsById = itemSpreadResults?.ToDictionaryWithCapacity(itemSpreadResult => itemSpreadResult.MatrixItemName)
                              ?? new Dictionary<string, MatrixItemSpreadResult>();

        // Items are keyed by id and narrowed to the requested ids through TryGetMany. The Select
        // runs lazily and is forced by the final ToList, so an exception thrown below surfaces
        // there and no partial list is returned.
        return items.ToDictionaryWithCapacity(item => item.Id).TryGetMany(matrixItemIds)
            .Select(item =>
            {
                var calculationMatrixItemResult = itemResultsById.GetValueOrDefault(item.MatrixItemName);
                var spreadiItemResult = itemSpreadResultsById.GetValueOrDefault(item.MatrixItemName);
                // An item with no calculation result gets a rate of 0 for project usage, but the
                // DTO below receives the nullable rate. For an unmatched item name, the value is
                // therefore 0 here and null in the item DTO.
                var calculatedRate = calculationMatrixItemResult?.CalculatedRate ?? 0;
                var useInProject = _useInProjectDtoDomainService.ToDto(projectId, new MatrixItemIdentifier(matrixName, item.MatrixItemName), calculatedRate, estimatedCosts, false);

                // Every item must reference a template that exists in the matrix. A missing one
                // aborts the whole conversion, unlike missing results, which are tolerated.
                if (!templatesById.TryGetValue(item.MatrixCostEstimateTemplateId, out var template))
                {
                    throw new ExpertEstimationException(
                        $"Matrix Cost Estimate Template not found (Id: {item.MatrixCostEstimateTemplateId})");
                }

                // Spread results contribute only the sell rate, which is null when the item has no
                // spread entry.
                return _matrixItemDtoDomainService.ToDto(item,
                    calculationMatrixItemResult,
                    attributes,
                    template,
                    calculationMatrixItemResult?.CalculatedRate,
                    spreadiItemResult?.SellRate,
                    useInProject);
            })
            .ToList();
    }
}
