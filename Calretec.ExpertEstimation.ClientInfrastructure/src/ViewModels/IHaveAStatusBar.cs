namespace Calretec.ExpertEstimation.ClientInfrastructure.ViewModels
{
    /// <summary>
    /// A screen shown with the ribbon container's status bar.
    /// </summary>
    public interface IHaveAStatusBar
    {
    }
}
