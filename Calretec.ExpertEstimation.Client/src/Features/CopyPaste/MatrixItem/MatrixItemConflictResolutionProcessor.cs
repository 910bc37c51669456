/*
 * Runs a matrix item paste through the shared conflict resolution base: ResolveAnyConflicts stores
 * the target matrix id, the resolution scope and the pasted items in a context and hands it to
 * DoResolveAnyConflicts. The overrides are the base's hooks. The extractor asks the server for
 * clashes and builds the decisions, the factory wraps those decisions in the dialog, and the
 * aggregator turns them into paste requests. The dialog and the aggregator read context.Decisions,
 * which this class never sets.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.Common;
using Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.MatrixItem;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.LifetimeTracking;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.MatrixItem
{
    /// <summary>
    /// Resolves the conflicts of matrix items pasted into one matrix: find them, let the user decide
    /// them in the matrix item conflict dialog when needed, then aggregate the decisions.
    /// </summary>
    public class MatrixItemConflictResolutionProcessor
        : ConflictResolutionProcessorBase<MatrixItemConflictResolutionProcessorContext,
            MatrixItemConflictResolutionDecisions, MatrixItemConflictResults>,
          IMatrixItemConflictResolutionProcessor
    {
        private readonly IMatrixDetailConflictExtractor _conflictExtractor;
        private readonly IMatrixItemResultAggregator _resultAggregator;
        private readonly MatrixItemConflictResolutionViewModel.Factory _resolutionViewModelFactory;

        public MatrixItemConflictResolutionProcessor(
            IModalDialogProvider modalDialogProvider,
            IMatrixDetailConflictExtractor conflictExtractor,
            IMatrixItemResultAggregator resultAggregator,
            MatrixItemConflictResolutionViewModel.Factory resolutionViewModelFactory,
            ILifetimeTracker lifetimeTracker,
            ILifetimeReference lifetimeReference)
            : base(modalDialogProvider, lifetimeTracker, lifetimeReference)
        {
            _conflictExtractor = conflictExtractor;
            _resultAggregator = resultAggregator;
            _resolutionViewModelFactory = resolutionViewModelFactory;
        }

        /// <summary>
        /// A null or empty item list is not an error: the extractor then returns empty decisions
        /// without calling the server.
        /// </summary>
        public MatrixItemConflictResults ResolveAnyConflicts(Guid matrixId,
            ResolutionScope resolutionScope,
            IEnumerable<MatrixItemClipboardModel> clipboardModels)
        {
            var context = new MatrixItemConflictResolutionProcessorContext
            {
                MatrixId = matrixId,
                ResolutionScope = resolutionScope,
                ClipboardModels = clipboardModels
            };

            return DoResolveAnyConflicts(context);
        }

        /// <summary>
        /// The scope is handed to the decisions object, and the matrix id picks which matrix the
        /// server compares the items against.
        /// </summary>
        protected override MatrixItemConflictResolutionDecisions GetConflictDecisionsToContext(MatrixItemConflictResolutionProcessorContext context)
        {
            return _conflictExtractor.GetAllConflicts(context.MatrixId, context.ResolutionScope, context.ClipboardModels);
        }

        protected override PopupViewModel GetPopup(MatrixItemConflictResolutionProcessorContext context)
        {
            return _resolutionViewModelFactory(context.Decisions);
        }

        protected override MatrixItemConflictResults ProcessDecisions(MatrixItemConflictResolutionProcessorContext context)
        {
            // Only the decisions are passed, since each clash already carries the server's
            // conflict type, which the aggregator copies into its request.
            return _resultAggregator.Process(context.Decisions);
        }
    }

    /// <summary>
    /// Per-paste state for the base's steps. ClipboardModels is kept as given, so a lazily built
    /// sequence is enumerated only when the extractor copies it into a list.
    /// </summary>
    public class MatrixItemConflictResolutionProcessorContext : ConflictResolutionProcessorContext<MatrixItemConflictResolutionDecisions>
    {
        public Guid MatrixId { get; set; }

        public ResolutionScope ResolutionScope { get; set; }

        public IEnumerable<MatrixItemClipboardModel> ClipboardModels { get; set; }
    }
}
