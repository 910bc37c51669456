using System;
using Calretec.ExpertEstimation.Client.Views.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CopyPaste
{
    /// <summary>
    /// The column assignment dialog for pasted rows that update existing items (sync) instead of
    /// adding new ones; the explanation is given by the caller.
    /// </summary>
    [UseView(typeof(PasteDataColumnAssignmentView))]
    public class SyncDataColumnAssignmentViewModel : PasteDataColumnAssignmentViewModel
    {
        private string _explanationText;

        public SyncDataColumnAssignmentViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider)
            : base(clientEventBroker, securityProvider)
        {
            DisplayName = "Update";
            FunctionName = "Update";
            HeaderText = "Assign the pasted columns to fields";
        }

        public override string ExplanationText => _explanationText ?? base.ExplanationText;

        public void RefreshData(MulticolumnPasteModel model, Type fieldType, string[][] cellsByRow, Type targetType, string explanationText)
        {
            _explanationText = explanationText;
            RefreshData(model, fieldType, cellsByRow, targetType, null, null);
        }
    }
}
