using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.ConflictResolutionDecisionsMapper;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.CostEstimate.ConflictExtractionStrategy.Helper;
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    /// <summary>
    /// Decisions for pasting cost estimate lines: the resource decisions plus those for the
    /// matrices, matrix templates and defines, estimate modes, prorata and schedule questions the
    /// lines bring.
    /// </summary>
    public class CostEstimateConflictResolutionDecisions : ResourceConflictResolutionDecisions
    {
        /// <summary>
        /// Whether pasted schedule items are added to the target's cost estimate or replace it.
        /// </summary>
        public enum AppendOrReplaceScheduleResolutionDecision
        {
            Append,
            Replace
        }

        public CostEstimateConflictResolutionDecisions(DefaultConflictResolutionDecisions defaultDecisions, ResolutionScope resolutionScope)
            : base(defaultDecisions, resolutionScope)
        {
            NewMatrix = new Dictionary<string, MatrixClipboardModel>();
            IncompatibleMatrix = new Dictionary<string, MatrixDifferenceResult>();
            MatrixCollectionOfTemplateDepedencyTree = new Dictionary<MatrixDifferenceResult, Dictionary<MatrixCostEstimateTemplateClipboardModel, MatrixTemplateDecisions>>();
            ConflictedItemGlobals = new Dictionary<GlobalDefineResolutionDto, GlobalResolutionDecision?>();
            ConflictedCostEstimateMatrixDefines = new Dictionary<GlobalDefineResolutionDto, MatrixDefineResolutionDecision?>();
            ProrataDecision = new Dictionary<DifferenceResult<ProrataInfo>, ProrataDecision?>();
            ModeDecision = new Dictionary<DifferenceResult<ModeInfo>, ModeDecision?>();
            ScheduleQuestionDefines = new Dictionary<CostScheduleItemClipboardModel, Dictionary<QuestionDefineClipboardModel, QuestionDefineResolutionDecision>>();
        }

        /// <summary>
        /// Pasted matrices the project does not have, by name.
        /// </summary>
        public Dictionary<string, MatrixClipboardModel> NewMatrix { get; }

        /// <summary>
        /// Pasted matrices whose shape does not fit the project's matrix of the same name.
        /// </summary>
        public Dictionary<string, MatrixDifferenceResult> IncompatibleMatrix { get; }

        /// <summary>
        /// For each pasted matrix the project has, the templates its pasted items use.
        /// </summary>
        public Dictionary<MatrixDifferenceResult, Dictionary<MatrixCostEstimateTemplateClipboardModel, MatrixTemplateDecisions>> MatrixCollectionOfTemplateDepedencyTree { get; }

        /// <summary>
        /// Global defines of the pasted lines themselves that clash with the project's.
        /// </summary>
        public Dictionary<GlobalDefineResolutionDto, GlobalResolutionDecision?> ConflictedItemGlobals { get; }

        /// <summary>
        /// Matrix defines referenced by the pasted lines of matrix item cost estimate templates.
        /// </summary>
        public Dictionary<GlobalDefineResolutionDto, MatrixDefineResolutionDecision?> ConflictedCostEstimateMatrixDefines { get; }

        public Dictionary<DifferenceResult<ProrataInfo>, ProrataDecision?> ProrataDecision { get; }
        public Dictionary<DifferenceResult<ModeInfo>, ModeDecision?> ModeDecision { get; }

        /// <summary>
        /// The question answers of each pasted schedule item.
        /// </summary>
        public Dictionary<CostScheduleItemClipboardModel, Dictionary<QuestionDefineClipboardModel, QuestionDefineResolutionDecision>> ScheduleQuestionDefines { get; }

        public MatrixTemplateResolutionDecision DefaultMatrixTemplateDecision { get; set; }
        public MatrixDefineResolutionDecision DefaultMatrixDefineDecision { get; set; }
        public MatrixDefineResolutionDecision DefaultMatrixItemCostEstimateTemplateDefineDecision { get; set; }
        public ModeDecision DefaultModeDecision { get; set; }
        public ProrataDecision DefaultProrataDecision { get; set; }

        /// <summary>
        /// Set while the schedule question answers are edited: how many answers are out of range.
        /// </summary>
        public int ScheduleQuestionDefineValidationErrorCount { get; set; }

        /// <summary>
        /// Set by the extraction: how many pasted schedule items already have a cost estimate.
        /// </summary>
        public int AppendOrReplaceConflictCount { get; set; }

        /// <summary>
        /// Whether those schedule items' pasted cost estimates are added to or replace the existing ones.
        /// </summary>
        public AppendOrReplaceScheduleResolutionDecision AppendOrReplaceScheduleDecision { get; set; }

        public int MICETMatrixDefineConflictCount => ConflictedCostEstimateMatrixDefines.Count;
        public int MatrixDefineConflictCount => MatrixCollectionOfTemplateDepedencyTree.Keys.Sum(m => m.ConflictingDefines.Count);
        public int MatrixTemplateConflictCount => MatrixCollectionOfTemplateDepedencyTree.Values.Sum(t => t.Values.Count(d => d.HasConflicts));
        public int IncompatibleMatrixCount => IncompatibleMatrix.Count;
        public int IncompatibleMatrixItemCount => MatrixCollectionOfTemplateDepedencyTree.Keys.Sum(m => m.IncompatibleMatrixItems.Count);
        public int ScheduleQuestionDefineCount => ScheduleQuestionDefines.Sum(i => i.Value.Count);

        /// <summary>
        /// Entries without existing differences are no clash and are not shown.
        /// </summary>
        public bool HasModeConflict => ModeDecision.Keys.Any(i => !string.IsNullOrWhiteSpace(i.ExistingDifferences));
        public bool HasProrataConflict => ProrataDecision.Keys.Any(i => !string.IsNullOrWhiteSpace(i.ExistingDifferences));

        public override bool HasConflicts =>
            base.HasConflicts
            || ConflictedItemGlobals.Any()
            || MICETMatrixDefineConflictCount != 0
            || MatrixDefineConflictCount != 0
            || MatrixTemplateConflictCount != 0
            || IncompatibleMatrixCount != 0
            || IncompatibleMatrixItemCount != 0
            || HasModeConflict
            || HasProrataConflict
            || ScheduleQuestionDefineCount != 0
            || AppendOrReplaceConflictCount != 0;

        protected override void SetAdditionalDefaults(DefaultConflictResolutionDecisions decisions)
        {
            base.SetAdditionalDefaults(decisions);
            DefaultMatrixTemplateDecision = decisions.DefaultMatrixTemplateDecision.Decision;
            DefaultMatrixDefineDecision = decisions.DefaultMatrixDefinesDecision.Decision;
            DefaultMatrixItemCostEstimateTemplateDefineDecision = decisions.DefaultMatrixDefinesDecision.Decision;
            DefaultModeDecision = decisions.DefaultCostEstimateModeDecision.Decision;
            DefaultProrataDecision = decisions.DefaultProrataDecision.Decision;
            AppendOrReplaceScheduleDecision = decisions.DefaultAppendOrReplaceDecision.Decision == AppendOrReplaceDecision.Replace
                ? AppendOrReplaceScheduleResolutionDecision.Replace
                : AppendOrReplaceScheduleResolutionDecision.Append;
        }
    }
}
