using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Utils;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution
{
    /// <summary>
    /// Incompatible matrix components tab: the pasted matrices and matrix items that cannot be
    /// pasted into the project's matrices of the same name, with how they differ. Nothing is
    /// decided here.
    /// </summary>
    public abstract class IncompatiableMatrixComponentBaseViewModel<TDecisions> : ResolutionTabCommonBaseViewModel<string, List<Difference>, TDecisions>
        where TDecisions : CostEstimateConflictResolutionDecisions
    {
        public IEnumerable<KeyValuePair<string, List<Difference>>> Items => Resolutions;

        protected override string GetHeaderText()
        {
            return ResolutionSection.IncompatibleMatrixComponents.ToDescription();
        }

        protected override void UpdateResolutions()
        {
            foreach (var matrix in Decision.IncompatibleMatrix.Values)
            {
                Resolutions[matrix.ClipboardModel.Name] = DifferenceGenerator.Get(matrix.ExistingDifferences, matrix.NewDifferences).ToList();
            }

            foreach (var matrix in Decision.MatrixCollectionOfTemplateDepedencyTree.Keys)
            {
                foreach (var item in matrix.IncompatibleMatrixItems)
                {
                    Resolutions[matrix.ClipboardModel.Name + "." + item.Key] =
                        DifferenceGenerator.Get(item.Value.ExistingDifferences, item.Value.NewDifferences).ToList();
                }
            }
        }
    }
}
