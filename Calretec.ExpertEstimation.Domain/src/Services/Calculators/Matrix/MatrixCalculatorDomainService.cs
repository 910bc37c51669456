/*
 * Recalculates a project's matrix item results as a scheduled calculation and stores them only
 * when they differ from what was stored. Calculate reads the stored results, the matrix
 * definitions and the resource results. It picks matrices and items from the context, evaluates
 * each item through the item calculator with layered variable sets, and merges the new item
 * results over the stored ones by matrix and item name. It then compares both sides as DTOs. On a
 * difference it writes the results, queues a replacement of the matrix-item project messages and
 * raises a MatrixResultsCalculated fact with only the changed items. The project id and the lazily
 * loaded global and take-off variables are instance fields shared by these steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ExpressionLanguage = Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;

using Calretec.ExpertEstimation.Calculations.Results;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Entities.GlobalDefinesAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixAttributes;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixCostEstimateTemplates;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixItems;
using Calretec.ExpertEstimation.Domain.Entities.MatricesCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Matrices;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using Calretec.ExpertEstimation.Dtos.TakeOffSets.Query;
using Calretec.ExpertEstimation.Domain.Entities.CalculationAggregate;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Matrix
{
    /// <summary>
    /// Registered as the calculator for the MatrixItems scheduled calculation type and run through
    /// the public Calculate overload; writes go through the UnitOfWork supplied to the base class.
    /// </summary>
    [Calculates(ScheduledCalculationType.MatrixItems)]
    public class MatrixCalculatorDomainService : DomainServiceThatWritesAggregates, IMatrixCalculatorDomainService, IDoCalculations
    {
        private readonly IGlobalDefineListRepository _globalDefineListRepository;
        private readonly ITakeOffDefinesQueryDomainService _takeOffDefinesQueryDomainService;
        private readonly IResourceScheduleCalculationResultsRepository _resourceScheduleCalculationResultsRepository;
        private readonly IMatricesRepository _matricesRepository;
        private readonly IMatricesCalculationResultsRepository _matricesCalculationResultsRepository;
        private readonly IMatrixResultsDtoDomainService _matrixResultsDtoDomainService;
        private readonly IMatrixItemCalculatorDomainService _matrixItemCalculatorDomainService;
        private readonly IProjectMessagesQueryDomainService _projectMessagesQueryDomainService;
        private readonly IProjectMessageManagementDomainService _projectMessageManagementDomainService;
        /// <summary>
        /// Clock supplier, read once to stamp LastCalculated when results are written.
        /// </summary>
        private readonly Func<DateTimeOffset> _systemTime;
        /// <summary>
        /// Set at the start of Calculate and read by the lazy variable loaders, so it must be
        /// assigned before GlobalVariables or TakeOffVariables is first touched.
        /// </summary>
        private Guid _projectId;
        /// <summary>
        /// Caches filled on first use and then kept for the lifetime of this instance.
        /// </summary>
        private ExpressionLanguage.GlobalVariables _globalVariables, _takeOffVariables;

        public MatrixCalculatorDomainService(IUnitOfWork unitOfWork,
            IGlobalDefineListRepository globalDefineListRepository, ITakeOffDefinesQueryDomainService takeOffDefinesQueryDomainService,
            IResourceScheduleCalculationResultsRepository resourceScheduleCalculationResultsRepository, IMatricesRepository matricesRepository,
            IMatricesCalculationResultsRepository matricesCalculationResultsRepository, IMatrixResultsDtoDomainService matrixResultsDtoDomainService,
            IMatrixItemCalculatorDomainService matrixItemCalculatorDomainService, IProjectMessagesQueryDomainService projectMessagesQueryDomainService,
            IProjectMessageManagementDomainService projectMessageManagementDomainService, Func<DateTimeOffset> systemTime) : base(unitOfWork)
        {
            _globalDefineListRepository = globalDefineListRepository;
            _takeOffDefinesQueryDomainService = takeOffDefinesQueryDomainService;
            _resourceScheduleCalculationResultsRepository = resourceScheduleCalculationResultsRepository;
            _matricesRepository = matricesRepository;
            _matricesCalculationResultsRepository = matricesCalculationResultsRepository;
            _matrixResultsDtoDomainService = matrixResultsDtoDomainService;
            _matrixItemCalculatorDomainService = matrixItemCalculatorDomainService;
            _projectMessagesQueryDomainService = projectMessagesQueryDomainService;
            _projectMessageManagementDomainService = projectMessageManagementDomainService;
            _systemTime = systemTime;
        }

        /// <summary>
        /// Has three outcomes: it returns early on cancellation, it changes nothing when the
        /// results are unchanged, or it writes the merged results, messages and a fact within the
        /// unit of work.
        /// </summary>
        public void Calculate(ProjectScheduledCalculationContext scheduledCalculationContext)
        {
            // Assigned first because every repository call here and the lazy variable loaders use
            // this id.
            _projectId = scheduledCalculationContext.ProjectId;
            MatricesCalculationResults existingMatrixCalculationResults = _matricesCalculationResultsRepository.GetForRead(_projectId);
            Matrices existingMatricesDefinition = _matricesRepository.GetForRead(_projectId);
            // Keyed by name because stored results refer to matrices by name; used later to
            // recover each matrix id.
            Dictionary<string, IMatrix> matricesByName = existingMatricesDefinition.ItemsById.Values.ToDictionaryWithCapacity(m => m.Name);
            ResourceScheduleCalculationResults resourceCalculationResults = _resourceScheduleCalculationResultsRepository.GetForRead(_projectId);
            MatrixCalculationResult[] newCalculationResults;
            bool anyMatrixItemsCalculationResultMissing;
            MatrixCalculationResult[] currentCalculationResults;
            Dictionary<string, Dictionary<string, MatrixItemCalculationResultDto>> originalResults, recalculatedResults, comparisonResults;
            CancellationToken cancellationToken = scheduledCalculationContext.CancellationToken;
            // Cancellation before any calculation leaves all stored data untouched.
            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }
            List<ProjectMessage> projectMessages = new List<ProjectMessage>();
            // Decides which matrices and which of their items are recalculated in this run, from
            // the context's Ids and Children.
            IDictionary<IMatrix, MatrixItem[]> itemsToCalculate = GetMatricesToCalculate(scheduledCalculationContext, existingMatricesDefinition);
            // Resource results are passed keyed by id so the item calculator can look up resource
            // usage.
            newCalculationResults = Calculate(scheduledCalculationContext, resourceCalculationResults.ItemsById.Values.OfType<IResourceCalculationResultSummary>().ToDictionaryWithCapacity(k => k.Id), projectMessages, itemsToCalculate);
            cancellationToken = scheduledCalculationContext.CancellationToken;
            // The inner Calculate returns null once cancellation is seen, and a cancelled token
            // stays cancelled, so this check keeps a null array from reaching the merge below.
            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }
            // Snapshot of the stored results as DTOs; stored results whose matrix no longer exists
            // are dropped by BuildResultsForComparison.
            originalResults = BuildResultsForComparison(existingMatricesDefinition, existingMatrixCalculationResults.ItemsById.Values);
            // Forces a write even if no value changed, when a stored result has no DTO entry or
            // its DTO dictionary size differs from its stored item count. For example, 5 stored
            // items translating to 4 DTOs sets this flag.
            anyMatrixItemsCalculationResultMissing = existingMatrixCalculationResults.ItemsById.Values.Any(r => !originalResults.ContainsKey(r.MatrixName) || r.Results.Count != originalResults[r.MatrixName].Count);
            HashSet<string> currentMatrixNames = matricesByName.Keys.ToHashSet();
            HashSet<string> calculatedMatrixNames = newCalculationResults.Select(r => r.MatrixName).ToHashSet();

            // Item names still present in each matrix definition, used to discard stored results
            // for deleted items.
            Dictionary<string, HashSet<string>> currentMatrixItemNames = existingMatricesDefinition.ItemsById.Values.ToDictionaryWithCapacity(m => m.Name, m => m.MatrixItemList.Items.Select(mi => mi.MatrixItemName).ToHashSet());
            // Starting point for the merge: stored results only for matrices that were
            // recalculated now and still exist, filtered to items still defined. Matrices not
            // recalculated in this run are left out of the write set.
            Dictionary<string, Dictionary<string, IMatrixItemCalculationResult>> currentCalculationResultsNamesByMatrixNameAndItemNames = existingMatrixCalculationResults.ItemsById.Values
                .Where(r => calculatedMatrixNames.Contains(r.MatrixName) && currentMatrixNames.Contains(r.MatrixName))
                .ToDictionaryWithCapacity(r => r.MatrixName,
                    r => r.Results.Where(mi => currentMatrixItemNames[r.MatrixName].Contains(mi.MatrixItemName)).ToDictionaryWithCapacity(mi => mi.MatrixItemName));

            // Overlays the new item results onto the stored ones by item name, so new values win.
            // Stored items of a matrix that were not selected in this run keep their stored
            // result.
            foreach (MatrixCalculationResult matrixCalculationResult in newCalculationResults)
            {
                if (!currentCalculationResultsNamesByMatrixNameAndItemNames.ContainsKey(matrixCalculationResult.MatrixName))
                {
                    currentCalculationResultsNamesByMatrixNameAndItemNames.Add(matrixCalculationResult.MatrixName, new Dictionary<string, IMatrixItemCalculationResult>());
                }
                foreach (IMatrixItemCalculationResult matrixItemResult in matrixCalculationResult.Results)
                {
                    currentCalculationResultsNamesByMatrixNameAndItemNames[matrixCalculationResult.MatrixName][matrixItemResult.MatrixItemName] = matrixItemResult;
                }
            }

            // Every key here is a current matrix name, either from the filter above or from a
            // matrix in the definitions, so the name lookup for the id succeeds.
            currentCalculationResults = currentCalculationResultsNamesByMatrixNameAndItemNames
                .Select(r => new MatrixCalculationResult(matricesByName[r.Key].Id, r.Key, r.Value.Values.ToList()))
                .ToArray();


            recalculatedResults = BuildResultsForComparison(existingMatricesDefinition, currentCalculationResults);
            // Holds only what is new or changed relative to the stored snapshot; an empty result
            // plus no missing entries means nothing is written.
            comparisonResults = CompareResults(originalResults, recalculatedResults);
            if (anyMatrixItemsCalculationResultMissing || comparisonResults.Any())
            {
                // Loads the aggregate for write within the unit of work; only the merged matrices
                // are set on it.
                MatricesCalculationResults matricesCalculationResults = _matricesCalculationResultsRepository.GetForWrite(_projectId, UnitOfWork);
                foreach (MatrixCalculationResult result in currentCalculationResults)
                {
                    matricesCalculationResults.SetResult(result);
                }
                matricesCalculationResults.LastCalculated = _systemTime();
                // Deferred until the unit of work runs its message callbacks. It keeps existing
                // MatrixItem messages only for items not calculated in this run, adds them to the
                // messages collected during calculation, and replaces the whole source. Messages
                // are therefore updated only when results changed.
                UnitOfWork.AddProjectMessageUpdateCallback(() =>
                {
                    IList<ProjectMessage> matrixProjectMessages = _projectMessagesQueryDomainService.GetProjectMessagesForSource(scheduledCalculationContext.ProjectId,
                        ProjectMessageSource.MatrixItem);
                    matrixProjectMessages.Remove(pm => itemsToCalculate.Any(x => x.Value.Any(mi => mi.Id == pm.EntityId)));
                    projectMessages.AddRange(matrixProjectMessages);
                    _projectMessageManagementDomainService.ReplaceMessagesForProjectSource(scheduledCalculationContext.ProjectId,
                        ProjectMessageSource.MatrixItem, projectMessages.ToArray());
                }
                    );

                // The fact carries only the differences from CompareResults, not the full result
                // set.
                DomainFacts.Raise(new MatrixResultsCalculated(_projectId, comparisonResults));
            }
        }

        /// <summary>
        /// Returns the subset of new results that differ from the originals. A matrix absent from
        /// the originals is taken whole, and an item absent from its matrix is taken as is.
        /// Otherwise an item is taken if its rate, output attribute values, resource usage or cost
        /// estimate line summaries differ, the last compared in order. Items only in the originals
        /// are not reported, and matrices with no differences are omitted. Example: original A{x
        /// rate 1, y rate 2}, new A{x rate 1, y rate 3, z} gives {A:{y, z}}.
        /// </summary>
        private Dictionary<string, Dictionary<string, MatrixItemCalculationResultDto>> CompareResults(Dictionary<string, Dictionary<string, MatrixItemCalculationResultDto>> originalResults, Dictionary<string, Dictionary<string, MatrixItemCalculationResultDto>> newResults)
        {
            Dictionary<string, Dictionary<string, MatrixItemCalculationResultDto>> returnDictionary = new Dictionary<string, Dictionary<string, MatrixItemCalculationResultDto>>();
            foreach (string matrixName in newResults.Keys)
            {
                if (!originalResults.ContainsKey(matrixName))
                {
                    // Stores the inner dictionary of newResults itself rather than a copy.
                    returnDictionary.Add(matrixName, newResults[matrixName]);
                    continue;
                }
                Dictionary<string, MatrixItemCalculationResultDto> comparedDictionary = new Dictionary<string, MatrixItemCalculationResultDto>();
                foreach (string itemName in newResults[matrixName].Keys)
                {
                    MatrixItemCalculationResultDto recalculatedResult = newResults[matrixName][itemName];
                    if (!originalResults[matrixName].ContainsKey(itemName))
                    {
                        comparedDictionary.Add(itemName, recalculatedResult);
                        continue;
                    }
                    MatrixItemCalculationResultDto originalResult = originalResults[matrixName][itemName];
                    if (originalResult.CalculatedRate != recalculatedResult.CalculatedRate ||
                        !originalResult.OutputAttributeValues.IsEqualTo(recalculatedResult.OutputAttributeValues) ||
                        !originalResult.ResourceUsage.Equals(recalculatedResult.ResourceUsage) ||
                        !originalResult.CostEstimateLineSummaries.SequenceEqual(recalculatedResult.CostEstimateLineSummaries))
                    {
                        comparedDictionary.Add(itemName, recalculatedResult);
                    }
                }
                // Omits a matrix whose items all match, so an empty outer dictionary means no
                // change.
                if (comparedDictionary.Any())
                {
                    returnDictionary[matrixName] = comparedDictionary;
                }
            }
            return returnDictionary;
        }

        /// <summary>
        /// Translates results to DTO dictionaries keyed by matrix name, then item name, using the
        /// matching matrix definition found by a linear name search.
        /// </summary>
        private Dictionary<string, Dictionary<string, MatrixItemCalculationResultDto>> BuildResultsForComparison(Matrices matrices, IEnumerable<IMatrixCalculationResult> matrixResults)
        {
            Dictionary<string, Dictionary<string, MatrixItemCalculationResultDto>> returnDictionary = new Dictionary<string, Dictionary<string, MatrixItemCalculationResultDto>>();
            foreach (IMatrixCalculationResult result in matrixResults)
            {
                IMatrix matchingMatrix = matrices.ItemsById.Values.FirstOrDefault(m => m.Name == result.MatrixName);
                // Results for matrices that are no longer defined are skipped instead of failing.
                if (matchingMatrix == null) { continue; }
                IDictionary<string, MatrixItemCalculationResultDto> translatedResults = _matrixResultsDtoDomainService.ToMatrixItemCalculationResultDtos(
                    matchingMatrix, result.Results);
                // Assigned by indexer, so a later result with the same matrix name replaces an
                // earlier one.
                returnDictionary[result.MatrixName] = new Dictionary<string, MatrixItemCalculationResultDto>(translatedResults);
            }
            return returnDictionary;
        }

        /// <summary>
        /// Loaded on first access using the current _projectId and reused afterwards.
        /// </summary>
        private ExpressionLanguage.GlobalVariables GlobalVariables => _globalVariables ?? (_globalVariables = GetGlobalVariables());

        /// <summary>
        /// Builds the project-level variable set from every global define, including its reference.
        /// </summary>
        private ExpressionLanguage.GlobalVariables GetGlobalVariables()
        {
            GlobalDefines globalDefines = _globalDefineListRepository.GetForRead(_projectId);
            ExpressionLanguage.GlobalVariables globalVariables = new ExpressionLanguage.GlobalVariables();
            foreach (GlobalDefine globalDefine in globalDefines.Items)
            {
                globalVariables.SetValue(globalDefine.Name, globalDefine.Value, globalDefine.Description, globalDefine.Reference);
            }
            return globalVariables;
        }

        /// <summary>
        /// Same lazy pattern as GlobalVariables, for the take-off defines.
        /// </summary>
        private ExpressionLanguage.GlobalVariables TakeOffVariables => _takeOffVariables ?? (_takeOffVariables = GetTakeOffVariables());

        /// <summary>
        /// Builds a variable set from the project's take-off defines; unlike global defines, no
        /// reference is passed.
        /// </summary>
        private ExpressionLanguage.GlobalVariables GetTakeOffVariables()
        {
            TakeOffDefineListResponse takeOffDefinesCollection = _takeOffDefinesQueryDomainService.GetTakeOffDefines(_projectId);
            ExpressionLanguage.GlobalVariables globalVariables = new ExpressionLanguage.GlobalVariables();
            foreach (GlobalDefineDto globalDefine in takeOffDefinesCollection.TakeOffDefineList.TakeOffDefines)
            {
                globalVariables.SetValue(globalDefine.Name, globalDefine.Value, globalDefine.Description);
            }

            return globalVariables;
        }

        /// <summary>
        /// With no Ids, every matrix is selected with all its items. With Ids, only those matrices
        /// are selected, and each is limited to the item ids listed for it in Children when that
        /// list is present and non-empty. Example: Ids {M1, M2} and Children {M1: [i3]} gives M1
        /// with only i3 and M2 with all its items.
        /// </summary>
        private IDictionary<IMatrix, MatrixItem[]> GetMatricesToCalculate(ProjectScheduledCalculationContext scheduledCalculationContext, Matrices matrices)
        {
            if (scheduledCalculationContext.Ids.IsNullOrEmpty())
            {
                return matrices.ItemsById.Values.ToDictionaryWithCapacity(m => m, m => m.MatrixItemList.Items.ToArray());
            }
            return matrices.ItemsById.Values.Where(m => scheduledCalculationContext.Ids.Contains(m.Id)).ToDictionaryWithCapacity(m => m, m =>
            {
                if (scheduledCalculationContext.Children.ContainsKey(m.Id) &&
                !scheduledCalculationContext.Children[m.Id].IsNullOrEmpty())
                {
                    return m.MatrixItemList.Items.Where(mi => scheduledCalculationContext.Children[m.Id].Contains(mi.Id)).ToArray();
                }
                return m.MatrixItemList.Items.ToArray();
            });
        }

        /// <summary>
        /// Evaluates the selected items matrix by matrix and returns one result per processed
        /// matrix, or null if cancellation is seen at any point.
        /// </summary>
        private MatrixCalculationResult[] Calculate(ProjectScheduledCalculationContext scheduledCalculationContext,
            IDictionary<Guid, IResourceCalculationResultSummary> calculatedResources, IList<ProjectMessage> projectMessages,
            IDictionary<IMatrix, MatrixItem[]> itemsToCalculate)
        {
            List<MatrixCalculationResult> results = new List<MatrixCalculationResult>();
            foreach (IMatrix matrix in itemsToCalculate.Keys)
            {
                // Stops between matrices; the null return at the end then discards everything
                // calculated so far.
                if (scheduledCalculationContext.CancellationToken.IsCancellationRequested) { break; }
                Dictionary<Guid, MatrixCostEstimateTemplate> costEstimateTemplatesById = matrix.MatrixCostEstimateTemplateList.Items.ToDictionaryWithCapacity(k => k.Id);
                Dictionary<Guid, MatrixAttribute> attributesById = matrix.MatrixAttributeList.Items.ToDictionaryWithCapacity(a => a.Id);
                // Matrix-level variables are built fresh from this matrix's defines for each
                // matrix.
                ExpressionLanguage.GlobalVariables matrixVariables = new ExpressionLanguage.GlobalVariables();
                List<IMatrixItemCalculationResult> itemResults = new List<IMatrixItemCalculationResult>();
                matrix.MatrixDefineList.Items.ForEach(md =>
                {
                    matrixVariables.SetValue(md.Name, md.Value, md.Description);
                });
                foreach (MatrixItem item in itemsToCalculate[matrix])
                {
                    // Stops between items; the check after the item loop returns null so a partly
                    // calculated matrix is never added.
                    if (scheduledCalculationContext.CancellationToken.IsCancellationRequested) { break; }
                    ExpressionLanguage.GlobalVariables matrixItemVariables = new ExpressionLanguage.GlobalVariables();
                    Dictionary<string, Guid> variableNamesToAttributeIds = new Dictionary<string, Guid>();
                    // Only attribute ids defined on this matrix become variables, and unknown ids
                    // are ignored. Output attributes are also recorded by name so their computed
                    // values can be written back.
                    foreach (var a in item.GetAttributes())
                    {
                        if (attributesById.TryGetValue(a.Key, out MatrixAttribute attribute))
                        {
                            matrixItemVariables.SetValue(attribute.Name, a.Value, attribute.Description);
                            if (attribute.AttributeType == MatrixAttributeType.Output)
                            {
                                variableNamesToAttributeIds[attribute.Name] = attribute.Id;
                            }
                        }
                    }
                    // Combines the four variable scopes: project globals, matrix defines, item
                    // attributes and take-off defines.
                    ExpressionLanguage.Variables variables = new ExpressionLanguage.Variables(GlobalVariables, matrixVariables, matrixItemVariables, TakeOffVariables);
                    // The indexer throws KeyNotFoundException if the item's cost estimate template
                    // id is not among this matrix's templates. Messages produced for the item are
                    // appended to projectMessages.
                    IMatrixItemCalculationResult result = _matrixItemCalculatorDomainService.CalculateMatrixItem(matrix.Name, item, costEstimateTemplatesById[item.MatrixCostEstimateTemplateId],
                        variables, variableNamesToAttributeIds, calculatedResources, calculatedResources.Values.ToDictionaryWithCapacity(r => r.Name, r => r.Id), projectMessages
                    );
                    itemResults.Add(result);
                    // Copies the computed output values back into the item's in-memory attributes;
                    // only attributes the item already carries are updated.
                    foreach (var nv in variableNamesToAttributeIds)
                    {
                        Guid attributeId = nv.Value;
                        string attributeName = nv.Key;
                        if (item.Attributes.ContainsKey(attributeId))
                        {
                            item.Attributes[attributeId] = variables.GetMatrixAttributeValue(attributeName);
                        }
                    }
                }
                if (scheduledCalculationContext.CancellationToken.IsCancellationRequested) { return null; }
                results.Add(new MatrixCalculationResult(matrix.Id, matrix.Name, itemResults));
            }
            if (scheduledCalculationContext.CancellationToken.IsCancellationRequested) { return null; }
            // Reached only without cancellation; holds one result per matrix in the order of
            // itemsToCalculate.
            return results.ToArray();
        }
    }
}
