using System;
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain;

/// <summary>
///     Provides a point of contact for raising facts that can be used to decouple
///     different layers within Expert Estimation, avoiding circular dependencies.
/// </summary>
public static class DomainFacts
{
    /// <summary>
    /// Held statically and shared process-wide; it must be set during startup before any fact is
    /// raised.
    /// </summary>
    private static IFactBroker _factBroker;

    /// <summary>
    ///     Sets the fact broker to use for raising facts.
    /// </summary>
    /// <param name="factBroker">The fact broker</param>
    public static void SetFactBroker(IFactBroker factBroker)
    {
        _factBroker = factBroker;
    }

    /// <summary>
    ///     Raises a fact.
    /// </summary>
    /// <param name="fact">The fact</param>
    /// <typeparam name="TFact">The type of fact to raise</typeparam>
    public static void Raise<TFact>(TFact fact)
        where TFact : IFact
    {
        // Raising a fact without a broker throws, so a fact is never lost silently.
        if (_factBroker == null)
        {
            throw new InvalidOperationException("Cannot raise event. No event broker has been provided.");
        }

        _factBroker.Raise(fact);
    }
}
