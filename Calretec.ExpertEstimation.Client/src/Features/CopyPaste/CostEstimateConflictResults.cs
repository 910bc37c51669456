using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    /// <summary>
    /// Gathers the paste requests of a cost estimate paste: those of the resources it uses, the
    /// matrices to create and to update, and what was decided for each target cost estimate (keyed
    /// by the target's id).
    /// </summary>
    public class CostEstimateConflictResults : ResourceConflictResults
    {
        public CostEstimateConflictResults()
        {
            MatricesToPaste = new List<MatrixClipboardModel>();
            MatricesToUpdate = new List<MatrixClipboardModel>();
            CostEstimateCalculationMode = new Dictionary<Guid, CostEstimateCalculationMode>();
            ApplyProrata = new Dictionary<Guid, bool>();
            ReplaceExistingCostEstimate = new Dictionary<Guid, bool>();
        }

        /// <summary>
        /// Pasted matrices the project does not have.
        /// </summary>
        public List<MatrixClipboardModel> MatricesToPaste { get; private set; }

        /// <summary>
        /// Pasted matrices whose components are added to the project's matrix of the same name.
        /// </summary>
        public List<MatrixClipboardModel> MatricesToUpdate { get; private set; }

        /// <summary>
        /// The estimate mode chosen for a target whose mode clashed with the pasted lines'.
        /// </summary>
        public Dictionary<Guid, CostEstimateCalculationMode> CostEstimateCalculationMode { get; private set; }

        /// <summary>
        /// Whether the pasted line quantities are altered to the target's prorata.
        /// </summary>
        public Dictionary<Guid, bool> ApplyProrata { get; private set; }

        public Dictionary<Guid, bool> ReplaceExistingCostEstimate { get; private set; }

        public override bool HasConflicts => MatricesToPaste.Any() || MatricesToUpdate.Any() || base.HasConflicts;
    }
}
