namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ActivationContext
{
    /// <summary>
    /// What a screen should do when it is opened (or found) for a search result, a usage tree
    /// node or a link: the derived contexts select a page, highlight an item, filter, etc.
    /// </summary>
    public interface IActivationContext
    {
    }
}
