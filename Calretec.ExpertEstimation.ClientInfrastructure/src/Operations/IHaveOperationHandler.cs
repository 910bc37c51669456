/*
 * Exposes an OperationHandler and handles OperationHandlerClientRequest messages through
 * Caliburn.Micro's IHandle.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Operations
{
    public interface IHaveOperationHandler : IHandle<OperationHandlerClientRequest>
    {
        OperationHandler OperationHandler { get; }
    }
}
