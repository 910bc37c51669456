/*
 * Base for client requests: a settable IsHandled plus two flags that derived constructors may
 * change.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests
{
    public abstract class ClientRequestBase : IClientRequest
    {
        protected ClientRequestBase()
        {
            // Both flags default to true; derived constructors override them as needed.
            MustBeHandled = true;

            StopsOnceHandled = true;
        }

        public bool IsHandled { get; set; }

        public bool MustBeHandled { get; protected set; }

        public bool StopsOnceHandled { get; protected set; }
    }
}
