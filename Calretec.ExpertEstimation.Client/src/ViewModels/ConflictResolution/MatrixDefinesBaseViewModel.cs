using System.Collections.Generic;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution
{
    /// <summary>
    /// Matrix defines tab: one row per define of a pasted matrix whose value differs from the
    /// project's matrix of the same name. The decisions hold one matrix define decision for all of
    /// them, so every row starts from it and a choice on any row sets it.
    /// </summary>
    public abstract class MatrixDefinesBaseViewModel<TDecisions> : ResolutionTabCommonBaseViewModel<string, Resolution<MatrixDefineResolutionDecision>, TDecisions>
        where TDecisions : CostEstimateConflictResolutionDecisions
    {
        private readonly IClientEventBroker _eventBroker;

        protected MatrixDefinesBaseViewModel(IClientEventBroker eventBroker)
        {
            _eventBroker = eventBroker;
        }

        public IEnumerable<Resolution<MatrixDefineResolutionDecision>> Items => Resolutions.Values;

        protected override string GetHeaderText()
        {
            return ResolutionSection.MatrixDefines.ToDescription();
        }

        protected override void UpdateResolutions()
        {
            foreach (var matrix in Decision.MatrixCollectionOfTemplateDepedencyTree.Keys)
            {
                foreach (var define in matrix.ConflictingDefines)
                {
                    var key = matrix.ClipboardModel.Name + "." + define.Key;
                    if (!Resolutions.TryGetValue(key, out var resolution))
                    {
                        resolution = new Resolution<MatrixDefineResolutionDecision>(Decision.DefaultMatrixDefineDecision, _eventBroker,
                            DifferenceGenerator.Get(define.Value.ExistingDifferences, define.Value.NewDifferences));
                        Resolutions[key] = resolution;
                    }

                    resolution.ApplyChanges.Add(x => Decision.DefaultMatrixDefineDecision = x);
                }
            }
        }
    }
}
