/*
 * Holds the result of comparing a matrix clipboard model, split into per-kind collections.
 * Templates, defines, attributes and incompatible items that differ go into string-keyed
 * dictionaries, each entry with its own DifferenceResult, while non-conflicting, pastable and
 * equivalent entries go into lists. The constructor starts every collection empty, HasConflicts
 * summarises the dictionaries together with the base difference texts, and Clear empties
 * everything so the instance can be reused.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.CostEstimate.ConflictExtractionStrategy.Helper
{
    public class MatrixDifferenceResult : DifferenceResult<MatrixClipboardModel>
    {
        /// <summary>
        /// Two empty strings go to the base constructor, and every collection starts empty, so a
        /// new instance holds no entries until callers add them.
        /// </summary>
        public MatrixDifferenceResult(MatrixClipboardModel clipboardModel) : base(clipboardModel, "", "")
        {
            this.ClipboardModel = clipboardModel;
            this.Templates = new Dictionary<string, DifferenceResult<MatrixCostEstimateTemplateClipboardModel>>();
            this.ConflictingDefines = new Dictionary<string, DifferenceResult<MatrixDefineClipboardModel>>();
            this.ConflictingAttributes = new Dictionary<string, DifferenceResult<MatrixAttributeClipboardModel>>();
            this.EquivalentMatrixItemsToUseExistingProjectItem = new List<MatrixItemClipboardModel>();
            this.IncompatibleMatrixItems = new Dictionary<string, DifferenceResult<MatrixItemClipboardModel>>();
            this.PastableMatrixItems = new List<MatrixItemClipboardModel>();
            this.NonConflictingTemplates = new List<MatrixCostEstimateTemplateClipboardModel>();
            this.NonConflictingDefines = new List<MatrixDefineClipboardModel>();
            this.NonConflictingAttributes = new List<MatrixAttributeClipboardModel>();
            this.NewAttributes = new Dictionary<string, MatrixAttributeClipboardModel>();
        }

        /// <summary>
        /// Keyed by string, so Dictionary.Add throws on a duplicate key, while indexer assignment
        /// replaces the earlier entry.
        /// </summary>
        public Dictionary<string, DifferenceResult<MatrixItemClipboardModel>> IncompatibleMatrixItems { get; private set; }
        public Dictionary<string, DifferenceResult<MatrixCostEstimateTemplateClipboardModel>> Templates { get; private set; }
        public Dictionary<string, DifferenceResult<MatrixDefineClipboardModel>> ConflictingDefines { get; private set; }
        public Dictionary<string, DifferenceResult<MatrixAttributeClipboardModel>> ConflictingAttributes { get; private set; }
        public Dictionary<string, MatrixAttributeClipboardModel> NewAttributes { get; private set; }
        public List<MatrixItemClipboardModel> PastableMatrixItems { get; private set; }
        public List<MatrixItemClipboardModel> EquivalentMatrixItemsToUseExistingProjectItem { get; private set; }
        public List<MatrixCostEstimateTemplateClipboardModel> NonConflictingTemplates { get; private set; }
        public List<MatrixDefineClipboardModel> NonConflictingDefines { get; private set; }
        public List<MatrixAttributeClipboardModel> NonConflictingAttributes { get; private set; }

        /// <summary>
        /// Counts only incompatible items, templates, defines and non-blank ExistingDifferences or
        /// NewDifferences. ConflictingAttributes, NewAttributes and the lists are not consulted, so
        /// an attribute conflict on its own yields false.
        /// </summary>
        public bool HasConflicts => this.IncompatibleMatrixItems.Any() || this.Templates.Any() ||
                                    this.ConflictingDefines.Any() || this.ExistingDifferences.IsNotNullOrWhiteSpace() ||
                                    this.NewDifferences.IsNotNullOrWhiteSpace();

        /// <summary>
        /// Nulls ClipboardModel and empties every collection, but leaves the base difference texts
        /// as they are, so HasConflicts can still return true afterwards if those texts are
        /// non-blank.
        /// </summary>
        public void Clear()
        {
            this.ClipboardModel = null;
            this.IncompatibleMatrixItems.Clear();
            this.Templates.Clear();
            this.ConflictingDefines.Clear();
            this.PastableMatrixItems.Clear();
            this.NonConflictingTemplates.Clear();
            this.NonConflictingDefines.Clear();
            this.EquivalentMatrixItemsToUseExistingProjectItem.Clear();
            this.ConflictingAttributes.Clear();
            this.PastableMatrixItems.Clear();
            this.NonConflictingAttributes.Clear();
            this.NewAttributes.Clear();
        }
    }
}
