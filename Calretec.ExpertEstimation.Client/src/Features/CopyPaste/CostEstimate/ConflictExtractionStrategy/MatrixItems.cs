/*
 * Sorts the matrices in a pasted cost estimate against the matrices already in the project and
 * writes the outcome into a decisions object. Each pasted matrix is looked up by name. It is then
 * new, incompatible as a whole, or compared piece by piece: defines, then attributes, then
 * templates, then matrix items. Later stages read the conflict sets that earlier stages wrote into
 * one shared MatrixDifferenceResult, so that order matters. One comparer instance collects
 * differences across calls, so it is cleared before comparisons, and its parser output is copied
 * into each result through FillInAndClearEvaluator.
 */
using Calretec.ExpertEstimation.Client.Features.CopyPaste.CostEstimate.ConflictExtractionStrategy.Helper;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Matrices;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Dtos.CostEstimates.Query;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Utils;
using Calretec.ExpertEstimation.WebServices.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.CostEstimate.ConflictExtractionStrategy
{
    public class MatrixItems : ICostEstimateConflictExtractor, IHaveAProcessOrder, IAmApplicableToSameProjectPastes
    {
        private readonly IMatrixProvider _matrixProvider;
        private readonly ICostEstimateQueryService _costEstimateQueryService;
        /// <summary>
        /// A single stateful comparer shared by every stage of every matrix. It is built once with
        /// the null-delimiter difference format, so it must be cleared between comparisons or
        /// differences from one item carry into the next.
        /// </summary>
        private readonly MatrixComponentComparer _comparer;

        public MatrixItems(IMatrixProvider matrixProvider, ICostEstimateQueryService costEstimateQueryService) 
        {
            _matrixProvider = matrixProvider;
            _costEstimateQueryService = costEstimateQueryService;
            _comparer = new MatrixComponentComparer(new Logic { FormatString = CommonConstants.DifferenceFormatStringUsingNullDeliminator });
        }

        public int ProcessOrder => -1;

        /// <summary>
        /// Reports that this extractor does not apply when pasting within the same project.
        /// </summary>
        public bool ApplicableToSameProjectPastes => false;

        public void PopulateResolutionDecision(CostEstimateClipboardModel model, CostEstimateConflictResolutionDecisions decisions)
        {
            // Only the matrices of the clipboard model are examined here. Everything else in the
            // model is left to other extractors.
            ProcessMatrices(model.Matrices, decisions);
        }

        protected void ProcessMatrices(IEnumerable<MatrixClipboardModel> matrices, CostEstimateConflictResolutionDecisions decisions)
        {
            // With no matrices, nothing is written to the decisions.
            if (matrices is null)
            {
                return;
            }

            // Matrices are matched on their exact name, while defines and attributes further down
            // are matched on upper-cased names. ToDictionary throws if two project matrices share
            // a name.
            Dictionary<string, MatrixDataModel> existingMatrices = _matrixProvider.GetAllMatrices().ToDictionary(i => i.MatrixName);
            // Results gather in local collections and reach the decisions only after the loop. If
            // a comparison throws, the decisions keep nothing from this call, although the
            // clipboard models may already carry a MappedId.
            List<MatrixClipboardModel> newMatricesToPaste = new List<MatrixClipboardModel>();
            Dictionary<string, MatrixDifferenceResult> incompatibleMatrices = new Dictionary<string, MatrixDifferenceResult>();
            Dictionary<MatrixClipboardModel, MatrixDifferenceResult> matricesWithComponentsToPaste = new Dictionary<MatrixClipboardModel, MatrixDifferenceResult>();

            matrices.ForEach(matrixClipboardModel =>
            {
                // Drops differences left by the previous matrix so that each whole-matrix check
                // starts from empty.
                _comparer.ClearDifferences();
                if (!existingMatrices.TryGetValue(matrixClipboardModel.Name, out MatrixDataModel existingMatrix))
                {
                    // A name with no project match is pasted as a whole new matrix, with no
                    // further comparison.
                    newMatricesToPaste.Add(matrixClipboardModel);
                    return;
                }

                MatrixDifferenceResult matrixDifferenceResult = new MatrixDifferenceResult(matrixClipboardModel);
                // When the matrix as a whole is incompatible, the parser's differences are copied
                // into the result. Its defines, attributes, templates and items are not examined.
                if (_comparer.IsNotCompatible(matrixDifferenceResult, existingMatrix))
                {
                    matrixDifferenceResult.FillInAndClearEvaluator(_comparer.Parser);
                    incompatibleMatrices[matrixClipboardModel.Name] = matrixDifferenceResult;
                    return;
                }

                FillInConflicts(matrixDifferenceResult, matrixClipboardModel, existingMatrix, matricesWithComponentsToPaste);
            });

            // These are keyed by name, so if the clipboard holds the same matrix name twice, the
            // last one wins.
            newMatricesToPaste.ForEach(i => decisions.NewMatrix[i.Name] = i);
            incompatibleMatrices.ForEach(i => decisions.IncompatibleMatrix[i.Value.ClipboardModel.Name] = i.Value);

            // Only compatible matrices that were kept by FillInConflicts get a template dependency
            // tree.
            PopulateDecisionObject(decisions, matricesWithComponentsToPaste);
        }

        /// <summary>
        /// For each kept matrix, builds a map from pasted template to its decisions about
        /// attributes and defines. The name lookups use upper-cased keys, so each name a template
        /// references must appear in the pasted matrix under that upper-cased form, or the indexer
        /// throws.
        /// </summary>
        private void PopulateDecisionObject(CostEstimateConflictResolutionDecisions decisions, Dictionary<MatrixClipboardModel, MatrixDifferenceResult> matricesWithComponentsToPaste)
        {
            matricesWithComponentsToPaste.ForEach(matrix =>
            {
                Dictionary<MatrixCostEstimateTemplateClipboardModel, MatrixTemplateDecisions> templateDependencies = new Dictionary<MatrixCostEstimateTemplateClipboardModel, MatrixTemplateDecisions>();
                Dictionary<string, MatrixAttributeClipboardModel> attributeLookup = matrix.Key.Attributes.ToDictionary(i => i.Name.ToUpperInvariant());
                Dictionary<string, MatrixDefineClipboardModel> defineLookup = matrix.Key.Defines.ToDictionary(i => i.Name.ToUpperInvariant());

                HashSet<string> attributesToPasteNames = matrix.Value.NewAttributes.Keys.ToHashSet();
                HashSet<string> conflictedMatrixDefineNames = matrix.Value.ConflictingDefines.Keys.ToHashSet();
                HashSet<string> templateNamesUsed = matrix.Value.PastableMatrixItems.Select(i => i.MatrixCostEstimateTemplateName).ToHashSet();
                HashSet<string> conflictedAttributeNames = matrix.Value.ConflictingAttributes.Keys.ToHashSet();

                // Templates with differences get decisions carrying the matrix's HasConflicts
                // flag, and non-conflicting ones use the one-argument constructor. Only templates
                // used by a pastable item are kept. For example, if item A (template T1) is
                // pastable and item B (template T2) is equivalent, only T1 gets an entry.
                matrix.Value.Templates.Select(i => new MatrixTemplateDecisions(i.Value, matrix.Value.HasConflicts))
                                        .Union(matrix.Value.NonConflictingTemplates.Select(i => new MatrixTemplateDecisions(i)))
                                        .Where(i => templateNamesUsed.Contains(i.Template.Name)).ForEach(decision =>
                                        {
                                            MatrixCostEstimateTemplateClipboardModel template = decision.Template;
                                            template.ReferencedMatrixAttributes.ForEach(attributeName => decision.FillInAttributes(attributeLookup[attributeName], attributesToPasteNames, conflictedAttributeNames));
                                            template.ReferencedMatrixDefines.ForEach(defineName => decision.FillInDefines(defineLookup[defineName], conflictedMatrixDefineNames));

                                            // Keyed by the template instance, so a later decision
                                            // for the same template replaces an earlier one.
                                            templateDependencies[template] = decision;
                                        });

                decisions.MatrixCollectionOfTemplateDepedencyTree[matrix.Value] = templateDependencies;
            });
        }

        private void FillInConflicts(MatrixDifferenceResult differenceResult, MatrixClipboardModel matrixClipboardModel, MatrixDataModel existingMatrix, Dictionary<MatrixClipboardModel, MatrixDifferenceResult> matricesWithComponentsToPaste)
        {
            // The pasted matrix is linked to the project matrix's id before any comparison,
            // whether or not the matrix ends up kept below.
            matrixClipboardModel.MappedId = existingMatrix.Id;

            // Defines go first because the template and item comparisons below are given the
            // conflicting define names this step produces.
            Dictionary<string, MatrixDefineDataModel> matrixDefinesLookup = existingMatrix.MatrixDefines.ToDictionary(i => i.Name.ToUpperInvariant());
            PopulateDefineDifferences(differenceResult, matrixClipboardModel, matrixDefinesLookup);

            // Attributes must also be compared before templates, which receive the conflicting
            // attribute names.
            Dictionary<string, MatrixAttributeDataModel> matrixAttributesLookup = existingMatrix.MatrixAttributes.ToDictionary(i => i.Name.ToUpperInvariant());
            PopulateAttributeDifferences(differenceResult, matrixClipboardModel, matrixAttributesLookup);

            // Templates are matched on their exact name, unlike the upper-cased define and
            // attribute lookups.
            Dictionary<string, MatrixCostEstimateTemplateDataModel> templatesLookup = existingMatrix.MatrixCostEstimateTemplates.ToDictionary(i => i.Name);
            PopulateTemplateDifferences(differenceResult, matrixClipboardModel, existingMatrix, templatesLookup);

            // For each pasted template, collects the names of matrix-scoped defines referenced by
            // its cost estimate lines, skipping lines whose ReferencedDefines is null. This throws
            // if two pasted templates share a name.
            Dictionary<string, HashSet<string>> templateMatrixDefineLookup = matrixClipboardModel.CostEstimateTemplates.ToDictionary(
                i => i.Name,
                i => i.CostEstimate.Lines
                                   .WithoutNullElements(l => l.ReferencedDefines)
                                   .SelectMany(l => l.ReferencedDefines.Where(j => j.Value.Scope == Enums.DefinedValueType.MatrixDefine))
                                   .Select(k => k.Key)
                                   .ToHashSet());

            PopulateMatrixItemDifferences(differenceResult, matrixClipboardModel, existingMatrix, templateMatrixDefineLookup);
            // A matrix is kept if it has conflicts, or if it has none but at least one item to
            // paste. A conflict-free matrix whose items are all equivalent to existing ones adds
            // no entry.
            if (!differenceResult.HasConflicts)
            {
                if (differenceResult.PastableMatrixItems.Any())
                {
                    matricesWithComponentsToPaste[matrixClipboardModel] = differenceResult;
                }
            }
            else
            {
                matricesWithComponentsToPaste[matrixClipboardModel] = differenceResult;
            }
        }

        /// <summary>
        /// Puts each pasted item into exactly one group: pastable as new, equivalent to an existing
        /// item, or incompatible. Both project lookups are rebuilt for every item.
        /// </summary>
        private void PopulateMatrixItemDifferences(MatrixDifferenceResult differenceResult, MatrixClipboardModel matrix, MatrixDataModel existingMatrix, Dictionary<string, HashSet<string>> templateMatrixDefineLookup)
        {
            matrix.Items.ForEach(matrixItem =>
            {
                Dictionary<string, MatrixItemDataModel> existingMatrixLookup = existingMatrix.MatrixItems.ToDictionary(i => i.MatrixItemName);

                Dictionary<Guid, string> templateLookup = existingMatrix.MatrixCostEstimateTemplates.ToDictionary(i => i.Id, i => i.Name);
                // An item that matches no existing name and no vertical/horizontal values is
                // pasted as a new item.
                if (_comparer.DoesMatrixItemMatchAnyExistingNameOrVerticalHorizontalValues(matrixItem, existingMatrixLookup))
                {
                    _comparer.ClearDifferences();
                    // The comparer is cleared first so that only this item's differences remain.
                    // It also receives the conflicting template names, the upper-cased conflicting
                    // define names and the per-template matrix define references gathered earlier.
                    if (_comparer.IsMatrixItemEquivalent(matrixItem, existingMatrixLookup, templateLookup, differenceResult.Templates.Keys.ToHashSet(), differenceResult.ConflictingDefines.Values.Select(i => i.ClipboardModel.Name.ToUpperInvariant()).ToHashSet(), templateMatrixDefineLookup))
                    {
                        // An equivalent item is not pasted again. The existing project item is
                        // used instead.
                        differenceResult.EquivalentMatrixItemsToUseExistingProjectItem.Add(matrixItem);
                        return;
                    }

                    DifferenceResult<MatrixItemClipboardModel> matrixItemDifferenceResult = new DifferenceResult<MatrixItemClipboardModel>(matrixItem, "", "");
                    matrixItemDifferenceResult.FillInAndClearEvaluator(_comparer.Parser);
                    // A matching but non-equivalent item is stored under its name, along with the
                    // parser differences that were just captured.
                    differenceResult.IncompatibleMatrixItems[matrixItem.Name] = matrixItemDifferenceResult;
                    return;
                }

                differenceResult.PastableMatrixItems.Add(matrixItem);
            });
        }

        /// <summary>
        /// A template missing from the project is non-conflicting by short-circuit, with no service
        /// call. An existing template costs one query that fetches its stored cost estimate, which
        /// is then compared with the pasted one.
        /// </summary>
        private void PopulateTemplateDifferences(MatrixDifferenceResult differenceResult, MatrixClipboardModel matrix, MatrixDataModel existingMatrix, Dictionary<string, MatrixCostEstimateTemplateDataModel> templateLookup)
        {
            matrix.CostEstimateTemplates.ForEach(template =>
            {
                if (!_comparer.DoesTemplateExist(template, templateLookup) ||
                        _comparer.IsTemplateEquivalent(template,
                                                      _costEstimateQueryService.GetMatrixTemplateCostEstimate(new GetMatrixTemplateCostEstimateRequest { MatrixId = existingMatrix.Id, MatrixCostEstimateTemplateId = templateLookup[template.Name].Id }).CostEstimate,
                                                      templateLookup,
                                                      differenceResult.ConflictingDefines.Keys.ToHashSet(),
                                                      differenceResult.ConflictingAttributes.Keys.ToHashSet()))
                {
                    // The comparison receives the define and attribute conflict sets, which is why
                    // those stages run before this one.
                    differenceResult.NonConflictingTemplates.Add(template);
                }
                else
                {
                    DifferenceResult<MatrixCostEstimateTemplateClipboardModel> templateDifferenceResult = new DifferenceResult<MatrixCostEstimateTemplateClipboardModel>(template, "", "");
                    templateDifferenceResult.FillInAndClearEvaluator(_comparer.Parser);
                    differenceResult.Templates[template.Name] = templateDifferenceResult;
                }

                // Whenever the template name exists in the project, the pasted template is linked
                // to the existing id, whether it conflicted or not.
                if (template is not null && templateLookup.TryGetValue(template.Name, out MatrixCostEstimateTemplateDataModel matrixCostEstimateTemplateData))
                {
                    template.MappedId = matrixCostEstimateTemplateData.Id;
                }
            });
        }

        /// <summary>
        /// Equivalent attributes are non-conflicting. Any other attribute is conflicting and keyed
        /// by its original-case name.
        /// </summary>
        private void PopulateAttributeDifferences(MatrixDifferenceResult differenceResult, MatrixClipboardModel matrix, Dictionary<string, MatrixAttributeDataModel> existingAttributeLookup)
        {
            matrix.Attributes.ForEach(attribute =>
            {
                if (_comparer.IsAttributeEquivalent(attribute, existingAttributeLookup))
                {
                    differenceResult.NonConflictingAttributes.Add(attribute);
                    return;
                }

                DifferenceResult<MatrixAttributeClipboardModel> attributeDifferenceResult = new DifferenceResult<MatrixAttributeClipboardModel>(attribute, "", "");
                attributeDifferenceResult.FillInAndClearEvaluator(_comparer.Parser);
                differenceResult.ConflictingAttributes[attribute.Name] = attributeDifferenceResult;

                // An attribute absent from the project is recorded twice, as conflicting and as
                // new. PopulateDecisionObject reads both sets.
                if (!existingAttributeLookup.ContainsKey(attribute.Name.ToUpperInvariant()))
                {
                    differenceResult.NewAttributes[attribute.Name] = attribute;
                }
            });
        }

        /// <summary>
        /// Unlike attributes, a define missing from the project counts as non-conflicting. Only a
        /// define that exists with different content conflicts.
        /// </summary>
        private void PopulateDefineDifferences(MatrixDifferenceResult differenceResult, MatrixClipboardModel matrix, Dictionary<string, MatrixDefineDataModel> existingDefineLookup)
        {
            matrix.Defines.ForEach(define =>
            {
                if (_comparer.IsDefineEquivalent(define, existingDefineLookup))
                {
                    // Clearing here throws away differences from a comparison that was not kept,
                    // so they cannot leak into the next define.
                    _comparer.ClearDifferences();
                    differenceResult.NonConflictingDefines.Add(define);
                    return;
                }

                string upperCaseName = define.Name.ToUpperInvariant();

                if (existingDefineLookup.ContainsKey(upperCaseName))
                {
                    DifferenceResult<MatrixDefineClipboardModel> defineDifferenceResult = new DifferenceResult<MatrixDefineClipboardModel>(define, "", "");
                    defineDifferenceResult.FillInAndClearEvaluator(_comparer.Parser);
                    // Keyed by the upper-cased name. For example, a pasted "Rate" that differs
                    // from an existing "RATE" is stored under "RATE", the same form the item
                    // comparison builds from ConflictingDefines.
                    differenceResult.ConflictingDefines[upperCaseName] = defineDifferenceResult;
                }
                else
                {
                    // The differences for a define missing from the project are discarded before
                    // it is treated as non-conflicting.
                    _comparer.ClearDifferences();
                    differenceResult.NonConflictingDefines.Add(define);
                }
            });
        }
    }
}
