namespace Calretec.ExpertEstimation.ClientInfrastructure
{
    /// <summary>
    /// A view whose data context (its view model) others may look at, e.g. a drop validation
    /// checking what kind of screen it drops on.
    /// </summary>
    public interface IHaveADataContext
    {
        object DataContext { get; }
    }
}
