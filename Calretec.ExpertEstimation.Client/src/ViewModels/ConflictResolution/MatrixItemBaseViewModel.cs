using System.Collections.Generic;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution
{
    /// <summary>
    /// Matrix item tab: the decisions hold one matrix item decision for the whole paste (keep the
    /// project's item or create/merge the pasted one); the tab shows it as one row and writes the
    /// choice back.
    /// </summary>
    public abstract class MatrixItemBaseViewModel : ResolutionTabCommonBaseViewModel<string, Resolution<MatrixItemResolutionDecision>, MatrixItemConflictResolutionDecisions>
    {
        private readonly IClientEventBroker _eventBroker;

        protected MatrixItemBaseViewModel(IClientEventBroker eventBroker)
        {
            _eventBroker = eventBroker;
        }

        public IEnumerable<Resolution<MatrixItemResolutionDecision>> Items => Resolutions.Values;

        protected override string GetHeaderText()
        {
            return ResolutionSection.MatrixItem.ToDescription();
        }

        protected override void UpdateResolutions()
        {
            var key = GetHeaderText();
            var resolution = new Resolution<MatrixItemResolutionDecision>(Decision.DefaultMatrixItemResolutionDecision, _eventBroker);
            resolution.ApplyChanges.Add(x => Decision.DefaultMatrixItemResolutionDecision = x);
            Resolutions[key] = resolution;
        }
    }
}
