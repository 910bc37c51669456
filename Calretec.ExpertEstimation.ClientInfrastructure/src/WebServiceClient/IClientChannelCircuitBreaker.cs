/*
 * Breaker contract: Guard accepts an action and an optional tripped-case action, TripBreaker trips
 * the breaker on demand, and State reads as Closed or Open.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.WebServiceClient
{
    public interface IClientChannelCircuitBreaker
    {
        void Guard(
            Action actionToGuard,
            Action trippedAction = null);

        void TripBreaker();
        CircuitState State { get; }
    }
}
