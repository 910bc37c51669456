/*
 * Builds clipboard models of cost-estimate matrices in two ways. GetMatricesForClipboard copies
 * whole matrices with every define, attribute, template and item. It recalculates each template
 * against global, matrix and take-off variables, and adds the project's resource schedule and the
 * code sets of the resources the templates use. GetMatricesWithOnlyUsedComponentsForClipboard
 * copies only the chosen matrix items and the templates they point to, with stored calculation
 * results, plus just the defines and attributes found in those templates' line formulas. Both
 * paths share the private ToClipboardModel overloads, which turn defines, attributes, items and
 * templates into clipboard models.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixAttributes;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixCostEstimateTemplates;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixDefines;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixItems;
using Calretec.ExpertEstimation.Domain.Entities.MatricesCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.CodeSets.Query;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Calculations.Calculators.Metrics;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Calculations.Results;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.Domain.Entities;

namespace Calretec.ExpertEstimation.Domain.Services.Clipboard;

/// <summary>
/// Domain service that reads matrices, calculation results, global defines, take-off defines and
/// the resource schedule through its repositories and query services, and turns them into clipboard
/// models; it keeps no state between calls beyond these injected dependencies.
/// </summary>
public class MatricesClipboardDomainService : DomainService, IMatricesClipboardDomainService
{
    private readonly IMatricesRepository _matricesRepository;
    private readonly IResourceScheduleRepository _resourceScheduleRepository;
    private readonly IResourceScheduleCalculationResultsRepository _resourceScheduleCalculationResultsRepository;
    private readonly IGlobalDefineListRepository _globalDefineListRepository;

    private readonly ICostEstimateClipboardDomainService _costEstimateClipboardDomainService;
    private readonly IResourceClipboardDomainService _resourceClipboardDomainService;

    private readonly IMatrixItemCostEstimateLineFormulaExecutor _costEstimateLineFormulaExecutor;
    private readonly ICostEstimateCalculator _costEstimateCalculator;
    private readonly IResourcesQueryDomainService _resourcesQueryDomainService;
    private readonly IMatricesCalculationResultsRepository _matricesCalculationResultsRepository;
    private readonly ITakeOffDefinesQueryDomainService _takeOffDefinesQueryDomainService;
    private readonly ICodeSetQueryDomainService _codeSetQueryDomainService;
    private readonly ICurrentContext _currentContext;
    public MatricesClipboardDomainService(IMatricesRepository matricesRepository, IResourceScheduleRepository resourceScheduleRepository,
        IResourceScheduleCalculationResultsRepository resourceScheduleCalculationResultsRepository, IGlobalDefineListRepository globalDefineListRepository,
        ICostEstimateClipboardDomainService costEstimateClipboardDomainService, IResourceClipboardDomainService resourceClipboardDomainService,
        IMatrixItemCostEstimateLineFormulaExecutor costEstimateLineFormulaExecutor, ICostEstimateCalculator costEstimateCalculator,
        IResourcesQueryDomainService resourcesQueryDomainService, IMatricesCalculationResultsRepository matricesCalculationResultsRepository,
        ITakeOffDefinesQueryDomainService takeOffDefinesQueryDomainService, ICodeSetQueryDomainService codeSetQueryDomainService, ICurrentContext currentContext)
    {
        _matricesRepository = matricesRepository;
        _resourceScheduleRepository = resourceScheduleRepository;
        _resourceScheduleCalculationResultsRepository = resourceScheduleCalculationResultsRepository;
        _globalDefineListRepository = globalDefineListRepository;
        _costEstimateClipboardDomainService = costEstimateClipboardDomainService;
        _resourceClipboardDomainService = resourceClipboardDomainService;
        _costEstimateLineFormulaExecutor = costEstimateLineFormulaExecutor;
        _costEstimateCalculator = costEstimateCalculator;
        _resourcesQueryDomainService = resourcesQueryDomainService;
        _matricesCalculationResultsRepository = matricesCalculationResultsRepository;
        _takeOffDefinesQueryDomainService = takeOffDefinesQueryDomainService;
        _codeSetQueryDomainService = codeSetQueryDomainService;
        _currentContext = currentContext;
    }

    /// <summary>
    /// Matrices are matched by Name, not Id, both in the repository and in the stored results, so a
    /// group whose matrix or stored result is missing is skipped and adds nothing to the returned
    /// array.
    /// </summary>
    public MatrixClipboardModel[] GetMatricesWithOnlyUsedComponentsForClipboard(Guid projectId, List<MatrixItemIdentifier> matrixItemIdentifiers)
    {
        List<MatrixClipboardModel> matrixModels = new List<MatrixClipboardModel>();

        // Keying by Name lets each identifier's MatrixName be looked up directly.
        var matricesLookup = _matricesRepository.GetForRead(projectId, false).ItemsById.Values
            .ToDictionaryWithCapacity(i => i.Name);

        var matrixResultLookup = _matricesCalculationResultsRepository.GetForRead(projectId, false).ItemsById.Values.ToDictionaryWithCapacity(r => r.MatrixName);

        // Distinct drops repeated identifiers before grouping. For example,
        // (M1,A),(M1,A),(M1,B),(M2,C) becomes the groups M1:{A,B} and M2:{C}, and each group
        // yields one MatrixClipboardModel.
        matrixItemIdentifiers
            .Distinct()
            .GroupBy(i => i.MatrixName)
            .ForEach(matrixGrouping =>
            {
                if (!(matricesLookup.TryGetValue(matrixGrouping.Key, out var matrix) && matrixResultLookup.TryGetValue(matrixGrouping.Key, out var matrixResult)))
                {
                    return;
                }

                // These four collections are filled by FillInTemplateDefineAndAttributeUsage: per
                // template name the upper-cased parameters it references, and the union over all
                // used templates.
                Dictionary<string, HashSet<string>> templateAttributeUse = new Dictionary<string, HashSet<string>>();
                Dictionary<string, HashSet<string>> templateDefinesUse = new Dictionary<string, HashSet<string>>();
                HashSet<string> allAttributesUsed = new HashSet<string>();
                HashSet<string> allDefinesUsed = new HashSet<string>();

                var templateLookup = matrix.MatrixCostEstimateTemplateList.Items.ToDictionaryWithCapacity(i => i.Id);
                var templatesUsed = new HashSet<MatrixCostEstimateTemplate>();
                var matrixItemLookup = matrix.MatrixItemList.Items.ToDictionaryWithCapacity(i => i.MatrixItemName);
                // This call also fills templatesUsed, so it must run before the usage scan, which
                // only looks at templates in that set.
                var templateResultLookup = GetTemplateResultLookup(matrixResult, matrixGrouping, templateLookup, matrixItemLookup, templatesUsed);

                List<ParameterUsage> componentsToScanFor = GetComponentsToScanFor(matrix);

                FillInTemplateDefineAndAttributeUsage(templatesUsed, componentsToScanFor, templateAttributeUse, templateDefinesUse,
                    allAttributesUsed, allDefinesUsed);

                // Define and attribute lookups use upper-invariant names because the usage sets
                // hold upper-cased parameters; without this the indexers below would not find
                // mixed-case names.
                var matrixDefineLookup = matrix.MatrixDefineList.Items.ToDictionaryWithCapacity(i => i.Name.ToUpperInvariant());
                var attributeLookup = matrix.MatrixAttributeList.Items.ToDictionaryWithCapacity(i => i.Name.ToUpperInvariant());
                // Item attributes are mapped from attribute Id to the upper-cased name here,
                // whereas the full-copy path keeps the original casing.
                var attributeIndexLookup = matrix.MatrixAttributeList.Items.ToDictionaryWithCapacity(i => i.Id, i => i.Name.ToUpperInvariant());
                // Only the attributes and defines found in used templates are copied, and Items
                // holds only the requested items of this group, not the whole matrix.
                matrixModels.Add(new MatrixClipboardModel
                {
                    Id = matrix.Id,
                    Name = matrix.Name,
                    Description = matrix.Description,
                    Unit = matrix.Unit,
                    DefaultQuantity = matrix.DefaultQuantity,
                    Attributes = allAttributesUsed.Select(i => ToClipboardModel(attributeLookup[i])).ToList(),
                    CostEstimateTemplates = templatesUsed.Select(i => ToClipboardModel(i,
                        templateResultLookup.TryGetValue(i.Name, out var itemResult)
                            ? itemResult.CostEstimateCalculationResult
                            : (ICostEstimateCalculationResult)new CostEstimateCalculationResult(new ResourceUsage(), new MatrixItemUsage(), null, 0m, 0m),
                        templateAttributeUse, templateDefinesUse)).ToList(),
                    Defines = allDefinesUsed.Select(i => ToClipboardModel(matrixDefineLookup[i])).ToList(),
                    Items = matrixGrouping.Select(i => ToClipboardModel(matrixItemLookup[i.MatrixItemName], matrix.MatrixCostEstimateTemplateList.Items.ToArray(), attributeIndexLookup)).ToList()
                });
            });

        return matrixModels.ToArray();
    }

    /// <summary>
    /// Defines come first, then attributes, and every one of them is wrapped in a ParameterUsage
    /// that records whether it is referenced.
    /// </summary>
    private static List<ParameterUsage> GetComponentsToScanFor(IMatrix matrix)
    {
        List<ParameterUsage> componentsToScanFor = new List<ParameterUsage>();
        componentsToScanFor.AddRange(
            matrix.MatrixDefineList.Items.Select(i => new ParameterUsage(i))
        );
        componentsToScanFor.AddRange(
            matrix.MatrixAttributeList.Items.Select(i => new ParameterUsage(i))
        );
        return componentsToScanFor;
    }

    /// <summary>
    /// Returns each used template's calculation result keyed by template name, and adds each
    /// requested item's template to templatesUsed as a side effect.
    /// </summary>
    private static Dictionary<string, IMatrixItemCalculationResult> GetTemplateResultLookup(IMatrixCalculationResult matrixResult,
        IGrouping<string, MatrixItemIdentifier> matrixGrouping, Dictionary<Guid, MatrixCostEstimateTemplate> templateLookup, Dictionary<string, MatrixItem> matrixItemLookup,
        HashSet<MatrixCostEstimateTemplate> templatesUsed)
    {
        Dictionary<string, IMatrixItemCalculationResult> templateResults = new Dictionary<string, IMatrixItemCalculationResult>();
        // Stored item results are looked up by item name, so an item without a stored result still
        // marks its template as used but adds no result.
        var matrixItemResultLookup = matrixResult.Results.ToDictionaryWithCapacity(i => i.MatrixItemName);

        matrixGrouping.ForEach(matrixIdentifier =>
        {
            // An identifier naming an item that is not in the matrix, or an item whose template Id
            // is missing from templateLookup, makes a dictionary indexer throw
            // KeyNotFoundException here.
            var template = templateLookup[matrixItemLookup[matrixIdentifier.MatrixItemName].MatrixCostEstimateTemplateId];
            templatesUsed.Add(template);

            if (!matrixItemResultLookup.TryGetValue(matrixIdentifier.MatrixItemName, out var matrixItemResult))
            {
                return;
            }

            // When several requested items share a template, each later item overwrites the
            // earlier entry. With items A then B both on template T, T's result is B's.
            templateResults[template.Name] = matrixItemResult;
        });

        return templateResults;
    }

    /// <summary>
    /// For each used template, finds which matrix defines and attributes its line formulas
    /// reference, and records them per template name and in the overall sets.
    /// </summary>
    private static void FillInTemplateDefineAndAttributeUsage(HashSet<MatrixCostEstimateTemplate> templatesUsed, List<ParameterUsage> componentsToScanFor,
        Dictionary<string, HashSet<string>> templateAttributeUse, Dictionary<string, HashSet<string>> templateDefinesUse, HashSet<string> allAttributesUsed,
        HashSet<string> allDefinesUsed)
    {
        templatesUsed.ForEach(template =>
        {
            // The same ParameterUsage objects are reused for every template, so their results are
            // reset before each template is scanned.
            componentsToScanFor.ForEach(scan =>
            {
                scan.ResetResult();
            });
            var stillScanning = componentsToScanFor.ToList();

            var linesToProcess = template.CostEstimate.Lines.ToArray();
            var componentsUsed = new List<ParameterUsage>();
            // The loop stops as soon as every component has been found, so a template that
            // references all parameters early is not scanned to its last line.
            for (int i = 0; i < linesToProcess.Length && stillScanning.Count != 0; i++)
            {
                stillScanning.ForEach(item =>
                {
                    if (item.IsUsedIn(linesToProcess[i].Formula))
                    {
                        componentsUsed.Add(item);
                    }
                });
                // A component that matched a line is dropped from further scanning, so each one is
                // tested only until its first matching line. Matches are collected first and
                // removed after the ForEach, so stillScanning is not changed while it is being
                // enumerated.
                stillScanning.RemoveRange(componentsUsed);
                componentsUsed.Clear();
            }

            // The filter reads componentsToScanFor, not stillScanning, so it sees the flags set on
            // every component during this template's scan. Components marked LocallyRedefined are
            // left out even when a reference was found.
            var attributes = componentsToScanFor
                .Where(a => a.DefineType == DefinedValueType.MatrixAttribute && a.ReferenceFound && !a.LocallyRedefined)
                .Select(e => e.Parameter.ToUpperInvariant()).ToHashSet();

            var defines = componentsToScanFor
                .Where(a => a.DefineType == DefinedValueType.MatrixDefine && a.ReferenceFound && !a.LocallyRedefined)
                .Select(e => e.Parameter.ToUpperInvariant()).ToHashSet();

            // Assigning by template name means a later template with the same name would replace
            // the earlier entry.
            templateAttributeUse[template.Name] = attributes;
            templateDefinesUse[template.Name] = defines;
            allAttributesUsed.AddRange(attributes);
            allDefinesUsed.AddRange(defines);
        });
    }

    /// <summary>
    /// Full-copy path: every template is recalculated here instead of reading stored results.
    /// </summary>
    public MatricesClipboardModel GetMatricesForClipboard(Guid projectId, List<Guid> matrixIds)
    {
        var matrices = _matricesRepository.GetForRead(projectId, false).ItemsById.TryGetMany(matrixIds).ToArray();

        // The global and take-off variables are built once and shared by all matrices in the
        // request.
        GlobalVariables globalVariables = GetGlobalVariables(projectId);
        GlobalVariables takeOffVariables = GetTakeOffVariables(projectId);

        var matrixModels = matrices.Select(m => ToClipboardModel(projectId, m, globalVariables, takeOffVariables))
            .ToList();

        var resourceSchedule = _resourceScheduleRepository.GetForRead(projectId, false);

        // Every resource in the project's schedule is included, not just the resources the
        // templates reference, together with the resource templates those resources point to.
        var resourceDetailsModel = new ResourceScheduleDetailsClipboardModel()
        {
            Resources = resourceSchedule.ItemsById.Values.Select(r => _resourceClipboardDomainService.ToClipboardModel<ResourceClipboardModel>(projectId, r)).ToList(),
            Templates = GetResourceTemplates(projectId, resourceSchedule.ItemsById.Values)
        };

        // The code-set request gets each matrix's template Ids and the resource Ids used in the
        // freshly calculated template results.
        var matrixTemplatesByMatrixId = matrixModels.ToDictionaryWithCapacity(item => item.Id,
            item => item.CostEstimateTemplates.Select(template => template.Id).ToArray());

        var referencedResourceIds = matrixModels.SelectMany(item => item.CostEstimateTemplates.SelectMany(template => template.ReferencedResourceIds))
            .ToHashSet();

        // The same referenced-resource set is passed as both ResourceIds and GroupResourceIds.
        var codeSetResponse = _codeSetQueryDomainService.GetCodeSetClipboardModel(new RequestBase<GetCodeSetAllocationsForCostEstimateLinesRequest>(new GetCodeSetAllocationsForCostEstimateLinesRequest
            {
                ProjectId = projectId,
                IsDirect = true,
                ResourceIds = referencedResourceIds,
                GroupResourceIds = referencedResourceIds,
                MatrixTemplatesByMatrixId = matrixTemplatesByMatrixId,
            }, _currentContext));

        return new MatricesClipboardModel
        {
            ProjectId = projectId,
            Matrices = matrixModels,
            ResourceScheduleDetails = resourceDetailsModel,
            CodeSets = codeSetResponse.ClipboardModel.CodeSets
        };
    }

    /// <summary>
    /// Only resources that implement IBaseResource and have a ResourceTemplateId are counted. The
    /// pattern match in Where makes the cast and .Value in Select succeed.
    /// </summary>
    private List<ResourceTemplateClipboardModel> GetResourceTemplates(Guid projectId, IEnumerable<IUpdatableResource> resources)
    {
        var resourceTemplateIds = resources
            .Where(r => r is IBaseResource { ResourceTemplateId: not null })
            .Select(r => ((IBaseResource)r).ResourceTemplateId.Value)
            .ToList();

        return _resourcesQueryDomainService.GetTemplates(projectId,resourceTemplateIds);
    }

    /// <summary>
    /// Builds the full model for one matrix. Each template is evaluated on its own, outside any
    /// matrix item, using a Variables set made of global defines, matrix defines, zero-valued
    /// attributes and take-off defines.
    /// </summary>
    private MatrixClipboardModel ToClipboardModel(Guid projectId, IMatrix matrix, GlobalVariables globalVariables, GlobalVariables takeOffVariables)
    {
        var attributeIndex = matrix.MatrixAttributeList.Items.ToDictionaryWithCapacity(k => k.Id, v => v.Name);
        var variables = new Variables(globalVariables, GetMatrixDefineVariables(matrix.MatrixDefineList.Items),
            GetMatrixAttributeVariables(matrix.MatrixAttributeList.Items), takeOffVariables, null, null);

        // The resource calculation results are read again for each matrix converted, and are used
        // by the calculator to resolve resource references in template lines.
        var resourceResultsLookup =
            _resourceScheduleCalculationResultsRepository.GetForRead(projectId, false).ItemsById.Values
                .Cast<IResourceCalculationResultSummary>().ToDictionaryWithCapacity(k => k.Id);

        return new MatrixClipboardModel
        {
            Id = matrix.Id,
            Name = matrix.Name,
            Description = matrix.Description,
            Unit = matrix.Unit,
            DefaultQuantity = matrix.DefaultQuantity,
            Defines = matrix.MatrixDefineList.Items.Select(ToClipboardModel).ToList(),
            Attributes = matrix.MatrixAttributeList.Items.Select(ToClipboardModel).ToList(),
            CostEstimateTemplates = matrix.MatrixCostEstimateTemplateList.Items.Select(template =>
                    ToClipboardModel(template, GetTemplateResult(template, variables, resourceResultsLookup)))
                .ToList(),
            Items = matrix.MatrixItemList.Items.Select(i => ToClipboardModel(i, matrix.MatrixCostEstimateTemplateList.Items.ToArray(), attributeIndex))
                .ToList()
        };
    }

    /// <summary>
    /// Every attribute is set to 0, because a template evaluated outside a matrix item has no
    /// attribute values.
    /// </summary>
    private GlobalVariables GetMatrixAttributeVariables(IEnumerable<MatrixAttribute> items)
    {
        var matrixAttributes = new GlobalVariables();

        items.ForEach(md =>
        {
            matrixAttributes.SetValue(md.Name, 0m, md.Description);
        });

        return matrixAttributes;
    }

    /// <summary>
    /// Unlike attributes, matrix defines carry their stored values into the calculation.
    /// </summary>
    private GlobalVariables GetMatrixDefineVariables(IEnumerable<MatrixDefine> items)
    {
        var globalVariables = new GlobalVariables();

        items.ForEach(md =>
        {
            globalVariables.SetValue(md.Name, md.Value, md.Description);
        });

        return globalVariables;
    }

    /// <summary>
    /// Only global defines also pass their Reference into SetValue.
    /// </summary>
    private GlobalVariables GetGlobalVariables(Guid projectId)
    {
        var globalDefines = _globalDefineListRepository.GetForRead(projectId, false);
        var globalVariables = new GlobalVariables();
        foreach (var gd in globalDefines.Items)
        {
            globalVariables.SetValue(gd.Name, gd.Value, gd.Description, gd.Reference);
        }

        return globalVariables;
    }

    private GlobalVariables GetTakeOffVariables(Guid projectId)
    {
        var response = _takeOffDefinesQueryDomainService.GetTakeOffDefines(projectId);
        var takeOffDefines = new GlobalVariables();
        foreach (var td in response.TakeOffDefineList.TakeOffDefines)
        {
            takeOffDefines.SetValue(td.Name, td.Value, td.Description);
        }

        return takeOffDefines;
    }

    /// <summary>
    /// Starts from an empty result with zero totals and lets the calculator fill it for the
    /// template's own cost estimate.
    /// </summary>
    private CostEstimateCalculationResult GetTemplateResult(MatrixCostEstimateTemplate template, Variables variables, 
        Dictionary<Guid, IResourceCalculationResultSummary> resourceResultsLookup)
    {
        var templateResult = new CostEstimateCalculationResult(new ResourceUsage(), new MatrixItemUsage(), null, 0m, 0m);
        // The context is handed templateResult.LineResults, the line results of the result object
        // that Calculate receives.
        _costEstimateCalculator.Calculate(GetCalculationContext(variables, resourceResultsLookup, template, templateResult.LineResults), template.CostEstimate, templateResult, false);
        return templateResult;
    }

    /// <summary>
    /// Both numeric arguments after the quantity are 0, and the name-to-Guid map and message list
    /// start empty. Messages added to that list during calculation are not returned to the caller.
    /// </summary>
    private CostEstimateCalculationContext GetCalculationContext(Variables variables,
        Dictionary<Guid, IResourceCalculationResultSummary> resourceResultsLookup, MatrixCostEstimateTemplate template, IEnumerable<ICostEstimateLineCalculationResult> lineResults)
    {
        return new MatrixItemCostEstimateCalculationContext(template.Id, variables, resourceResultsLookup, template.Name,
            template.Quantity, 0, 0, new Dictionary<string, Guid>(),
            template.CostEstimate.Lines.ToDictionaryWithCapacity<ICostEstimateLine, int, ICostEstimateLine>(l => l.LineNumber, l => l), lineResults,
            _costEstimateLineFormulaExecutor, template.CostEstimate.Mode, template.CostEstimate.EstimateRepresents, new List<ProjectMessage>());
    }

    /// <summary>
    /// Checks that the item's template and all its attribute Ids exist in this matrix, and throws
    /// ExpertEstimationException if not. This runs before the First and attributeIndex indexer
    /// below, which would otherwise fail with less clear errors.
    /// </summary>
    private MatrixItemClipboardModel ToClipboardModel(MatrixItem item, MatrixCostEstimateTemplate[] templates, IDictionary<Guid, string> attributeIndex)
    {
        if (templates.All(t => t.Id != item.MatrixCostEstimateTemplateId))
        {
            throw new ExpertEstimationException($"The Template Id for Matrix Item \"{item.MatrixItemName}\" does not exist in this Matrix.");
        }

        if (!item.Attributes.All(a => attributeIndex.ContainsKey(a.Key)))
        {
            throw new ExpertEstimationException($"The Matrix Item \"{item.MatrixItemName}\" references one or more attributes that do not exist.");
        }

        return new MatrixItemClipboardModel
        {
            Name = item.MatrixItemName,
            Vertical = item.Location.Vertical,
            Horizontal = item.Location.Horizontal,
            MatrixCostEstimateTemplateName = templates.First(t => t.Id == item.MatrixCostEstimateTemplateId).Name,
            Attributes = item.Attributes.ToDictionaryWithCapacity(k => attributeIndex[k.Key], v => v.Value)
        };
    }

    private MatrixDefineClipboardModel ToClipboardModel(MatrixDefine define)
    {
        return new MatrixDefineClipboardModel
        {
            Name = define.Name,
            Description = define.Description,
            Value = define.Value
        };
    }

    private MatrixAttributeClipboardModel ToClipboardModel(MatrixAttribute attribute)
    {
        return new MatrixAttributeClipboardModel
        {
            Name = attribute.Name,
            Description = attribute.Description,
            Type = attribute.AttributeType
        };
    }

    /// <summary>
    /// When the usage dictionaries are null, as in the full-copy path, the referenced attribute and
    /// define lists are empty. When they are given, the template's name must be a key, which holds
    /// for every template in templatesUsed after the usage scan.
    /// </summary>
    private MatrixCostEstimateTemplateClipboardModel ToClipboardModel(MatrixCostEstimateTemplate template, ICostEstimateCalculationResult templateResult,
        Dictionary<string, HashSet<string>>? templateAttributesUse = null, Dictionary<string, HashSet<string>>? templateMatrixDefineUse = null)
    {
        // The two labels are passed to the cost-estimate clipboard service together with the
        // template quantity.
        var costEstimateClipboardModel = _costEstimateClipboardDomainService.ToClipboardModel(template.Quantity, "Matrix Template",
            "Default Quantity", template.CostEstimate, templateResult);
        return new MatrixCostEstimateTemplateClipboardModel
        {
            Id = template.Id,
            Name = template.Name,
            Quantity = template.Quantity,
            CostEstimate = costEstimateClipboardModel,
            ReferencedMatrixAttributes = templateAttributesUse == null ? new List<string>() : templateAttributesUse[template.Name].ToList(),
            ReferencedMatrixDefines = templateMatrixDefineUse == null ? new List<string>() : templateMatrixDefineUse[template.Name].ToList(),

            ReferencedResourceIds = templateResult.ResourceUsage.Resources.ToArray()
        };
    }
}
