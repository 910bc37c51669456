namespace Calretec.ExpertEstimation.Client.ViewModels.ProjectProperties
{
    public interface IUpdateEditionFeatureToggles
    {
        /// <summary>
        /// Used to hide UI elements that aren't supported by this edition.
        /// </summary>
        void UpdateEditionFeatures();
    }
}
