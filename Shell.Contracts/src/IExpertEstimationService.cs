namespace Calretec.ExpertEstimation.Shell.Contracts
{
    using System;
    using System.ServiceModel;

    /// <summary>
    /// The server's service that the shell asks for the server version, the client zip and whether
    /// a project exists.
    /// </summary>
    [ServiceContract]
    public interface IExpertEstimationService
    {
        [OperationContract]
        string GetVersion();

        [OperationContract]
        byte[] GetClient();

        [OperationContract]
        bool Exists(Guid projectId);
    }
}
