/*
 * Maps a product edition to the features it unlocks. Matrix items need at least the Directory
 * edition, while resource type values, tags and resource calculations each need at least Studio.
 * Every check delegates to IsAtLeast.
 */
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.FeatureToggling;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates
{
    public static class FeatureInspector
    {
        public static bool IsMatrixItemAvailable(Editions edition)
        {
            return edition.IsAtLeast(Editions.Directory);
        }

        public static bool IsResourceTypeValuesAvailable(Editions edition)
        {
            return edition.IsAtLeast(Editions.Studio);
        }

        public static bool IsTagAvailable(Editions edition)
        {
            return edition.IsAtLeast(Editions.Studio);
        }

        public static bool IsResourceCalculationAvailable(Editions edition)
        {
            return edition.IsAtLeast(Editions.Studio);
        }
    }
}
