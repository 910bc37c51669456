namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces
{
    /// <summary>
    /// A client-side model of server data (as opposed to a view model).
    /// </summary>
    public interface IDataModel
    {
    }

    /// <summary>
    /// A model shown and edited on a screen.
    /// </summary>
    public interface IModel
    {
    }
}
