/*
 * Abstract IClientMessage base with no state; derived message types add their own data.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events
{
    public abstract class ClientMessageBase : IClientMessage
    {
        protected ClientMessageBase()
        {
        }
    }
}
