/*
 * Code-behind for a question defines grid. It exposes the QuestionDefines grid to grid-wide
 * actions, stores the lock scope it is given, and can discard a pending row edit.
 */
using System;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Controls;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;

namespace Calretec.ExpertEstimation.Client.Views.CostEstimates.QuestionDefines
{
    /// <summary>
    /// The grid of a schedule item estimate's question defines.
    /// </summary>
    public partial class ScheduleEstimateQuestionDefinesView : ICanCancelEditing, IHaveLockScope, IHaveAGrid
    {
        public ScheduleEstimateQuestionDefinesView()
        {
            InitializeComponent();
        }

        public Guid LockScope { get; private set; }

        public void SetLockScope(Guid lockScope)
        {
            LockScope = lockScope;
        }

        public ZoomableGridControl Grid => QuestionDefines;

        /// <summary>
        /// The cancel is dispatched to the UI thread, so a caller on any thread can discard the
        /// open row edit without touching the grid directly.
        /// </summary>
        public void CancelEditing()
        {
            Execute.OnUIThread(() => QuestionDefines.View.CancelRowEdit());
        }
    }
}
