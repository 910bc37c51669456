namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ViewModels
{
    /// <summary>
    /// A page of a screen made of pages (see IHavePages).
    /// </summary>
    public interface IAmAChildPage
    {
    }

    /// <summary>
    /// A screen made of pages, one of which is shown.
    /// </summary>
    public interface IHavePages
    {
    }
}
