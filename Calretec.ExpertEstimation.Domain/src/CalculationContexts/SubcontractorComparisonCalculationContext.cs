/*
 * Gives subcontractor comparison formulas access to global and take-off variables, calculated
 * resources and matrix results, with nothing tied to one line or schedule.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Calculations.Results;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.CalculationContexts;
public class SubcontractorComparisonCalculationContext : ISubcontractorComparisonCalculationContext
{
    public SubcontractorComparisonCalculationContext(GlobalVariables globalVariables, GlobalVariables takeOffVariables, IDictionary<Guid, IResourceCalculationResultSummary> calculatedResourcesById, IDictionary<string, IMatrixCalculationResult> matrixItemResultsByMatrixName)
    {
        // Only the global and take-off variable sets are supplied; the other four slots are passed
        // as null.
        Variables = new Variables(globalVariables, null, null, takeOffVariables, null, null);
        CalculatedResourcesById = calculatedResourcesById;
        MatrixItemResultsByMatrixName = matrixItemResultsByMatrixName;
    }

    public Variables Variables { get; private set; }
    public IDictionary<Guid, IResourceCalculationResultSummary> CalculatedResourcesById { get; private set; }
    public IDictionary<string, IMatrixCalculationResult> MatrixItemResultsByMatrixName { get; set; }
}
