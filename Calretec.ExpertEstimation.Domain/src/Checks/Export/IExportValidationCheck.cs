using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Checks.Export
{
    /// <summary>
    /// Callers can read both lists without null checks, per the rules below.
    /// </summary>
    public interface IExportValidationCheck : IProjectRelatedCheck {
        /// <summary>
        /// What are errors to be output. If none then you report back and empty (not null) list
        /// </summary>
         List<string> Errors { get; }
        /// <summary>
        /// What are warnings to be output. If none then you report back and empty (not null) list
        /// </summary>
         List<string> Warnings { get; }
    }
}
