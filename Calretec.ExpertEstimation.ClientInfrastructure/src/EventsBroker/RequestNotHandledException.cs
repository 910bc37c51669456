namespace Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker
{
    /// <summary>
    /// A client request that must be answered reached no handler that answered it.
    /// </summary>
    [Serializable]
    public class RequestNotHandledException : Exception
    {
        public RequestNotHandledException(string message) : base(message)
        {
        }
    }
}
