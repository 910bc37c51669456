using Calretec.ExpertEstimation.ClientInfrastructure.Operations;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests
{
    /// <summary>
    /// Asks the screen of the scope for its undo/redo history, to run an operation through it.
    /// </summary>
    public class OperationHandlerClientRequest : ScopedClientRequestBase
    {
        public OperationHandlerClientRequest(Guid scopeId) : base(scopeId)
        {
        }

        public OperationHandler OperationHandler { get; set; }
    }
}
