namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces
{
    /// <summary>
    /// A save that first asks the views of its lock scope whether their data can be saved
    /// (a CanSaveClientRequest through its event broker).
    /// </summary>
    public interface ISendCanSaveRequest : IHaveAClientEventBroker, IHaveLockScopeBase
    {
    }
}
