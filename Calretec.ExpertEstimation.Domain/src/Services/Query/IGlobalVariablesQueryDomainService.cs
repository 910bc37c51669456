using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using System;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    /// <summary>
    /// Provides function for querying project global variables.
    /// </summary>
    public interface IGlobalVariablesQueryDomainService
    {
        /// <summary>
        /// Queries global variables.
        /// </summary>
        Variables GetGlobalVariables(Guid projectId);
    }
}
