using System;
using Calretec.ExpertEstimation.Domain.Checks;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain;

/// <summary>
///     Provides a point of contact for raising checks to ensure data is valid for saving.
/// </summary>
public static class DomainChecks
{
    /// <summary>
    /// Held statically and shared by every caller in the process; it stays null until
    /// SetCheckBroker is called during startup.
    /// </summary>
    private static ICheckBroker _checkBroker;

    /// <summary>
    ///     Sets the check broker to use for raising checks.
    /// </summary>
    /// <param name="eventBroker">The check broker</param>
    public static void SetCheckBroker(ICheckBroker eventBroker)
    {
        _checkBroker = eventBroker;
    }

    /// <summary>
    ///     Performs a check on a value.
    /// </summary>
    /// <param name="check">The check</param>
    /// <typeparam name="TCheck">The type of check to perform</typeparam>
    public static void Check<TCheck>(TCheck check)
        where TCheck : ICheck
    {
        // Checks are never silently skipped: raising one before a broker is set fails loudly
        // instead.
        if (_checkBroker == null)
        {
            throw new InvalidOperationException("Cannot raise check. No check broker has been provided.");
        }

        _checkBroker.Check(check);
    }
}
