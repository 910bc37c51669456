namespace Calretec.ExpertEstimation.Shell.Contracts
{
    using System.ServiceModel;

    /// <summary>
    /// The server's liveness check; Beat answers a JSON heartbeat response.
    /// </summary>
    [ServiceContract]
    public interface IHeartbeatService
    {
        [OperationContract]
        string Beat();
    }
}
