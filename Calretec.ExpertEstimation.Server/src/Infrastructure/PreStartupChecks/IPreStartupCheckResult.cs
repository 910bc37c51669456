/*
 * Result of a startup check that gathers error and warning text, with a Success flag.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Server.Infrastructure.PreStartupChecks
{
    public interface IPreStartupCheckResult
    {
        IEnumerable<string> Errors { get; }

        IEnumerable<string> Warnings { get; }

        bool Success { get; }

        void AddError(string error);

        void AddWarnings(IEnumerable<string> warnings);
    }
}
