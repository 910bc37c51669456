using System.Collections.Generic;
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.CostEstimate.ConflictExtractionStrategy.Helper
{
    /// <summary>
    /// A pasted matrix template used by the pasted matrix items, the decision for it when it clashes
    /// with the project's template, and the attributes, matrix defines and global defines it needs.
    /// </summary>
    public class MatrixTemplateDecisions
    {
        /// <summary>
        /// A template that differs from the project's template of the same name.
        /// </summary>
        public MatrixTemplateDecisions(DifferenceResult<MatrixCostEstimateTemplateClipboardModel> difference, bool hasConflicts)
            : this(difference.ClipboardModel)
        {
            Difference = difference;
            HasConflicts = hasConflicts;
        }

        /// <summary>
        /// A template that pastes as it is.
        /// </summary>
        public MatrixTemplateDecisions(MatrixCostEstimateTemplateClipboardModel template)
        {
            Template = template;
            AttributesToPaste = new List<MatrixAttributeClipboardModel>();
            ConflictedAttributes = new List<MatrixAttributeClipboardModel>();
            DefinesToPaste = new List<MatrixDefineClipboardModel>();
            ConflictedDefines = new List<MatrixDefineClipboardModel>();
            GlobalDefines = new Dictionary<GlobalDefineResolutionDto, GlobalResolutionDecision?>();
            NonConflictingGlobalDefines = new Dictionary<string, ReferencedDefineClipboardModel>();
        }

        public MatrixCostEstimateTemplateClipboardModel Template { get; }

        /// <summary>
        /// Null for a template that pastes as it is.
        /// </summary>
        public DifferenceResult<MatrixCostEstimateTemplateClipboardModel> Difference { get; }

        public bool HasConflicts { get; }

        /// <summary>
        /// Null until the user chooses; the default matrix template decision applies meanwhile.
        /// </summary>
        public MatrixTemplateResolutionDecision? Resolution { get; set; }

        public List<MatrixAttributeClipboardModel> AttributesToPaste { get; }
        public List<MatrixAttributeClipboardModel> ConflictedAttributes { get; }
        public List<MatrixDefineClipboardModel> DefinesToPaste { get; }
        public List<MatrixDefineClipboardModel> ConflictedDefines { get; }
        public Dictionary<GlobalDefineResolutionDto, GlobalResolutionDecision?> GlobalDefines { get; }
        public Dictionary<string, ReferencedDefineClipboardModel> NonConflictingGlobalDefines { get; }

        /// <summary>
        /// Files an attribute the template references: to paste when the project lacks it, as a
        /// clash when the project's differs.
        /// </summary>
        public void FillInAttributes(MatrixAttributeClipboardModel attribute, HashSet<string> attributesToPasteNames, HashSet<string> conflictedAttributeNames)
        {
            var name = attribute.Name;
            if (conflictedAttributeNames.Contains(name) && !ConflictedAttributes.Contains(attribute))
            {
                ConflictedAttributes.Add(attribute);
            }
            else if (attributesToPasteNames.Contains(name) && !AttributesToPaste.Contains(attribute))
            {
                AttributesToPaste.Add(attribute);
            }
        }

        /// <summary>
        /// Files a matrix define the template references: as a clash when the project's define of
        /// that name differs, else to paste.
        /// </summary>
        public void FillInDefines(MatrixDefineClipboardModel define, HashSet<string> conflictedMatrixDefineNames)
        {
            var target = conflictedMatrixDefineNames.Contains(define.Name.ToUpperInvariant()) ? ConflictedDefines : DefinesToPaste;
            if (!target.Contains(define))
            {
                target.Add(define);
            }
        }
    }
}
