/*
 * Contract for the lookups a subcontractor comparison calculation needs: calculated resources by
 * id, matrix results by matrix name, and variables. Unlike the other contexts here, it extends no
 * base context.
 */
using Calretec.ExpertEstimation.Calculations.Results;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;

namespace Calretec.ExpertEstimation.Domain.CalculationContexts
{
    public interface ISubcontractorComparisonCalculationContext
    {
        IDictionary<Guid, IResourceCalculationResultSummary> CalculatedResourcesById { get; }
        IDictionary<string, IMatrixCalculationResult> MatrixItemResultsByMatrixName { get; set; }
        Variables Variables { get; }
    }
}
