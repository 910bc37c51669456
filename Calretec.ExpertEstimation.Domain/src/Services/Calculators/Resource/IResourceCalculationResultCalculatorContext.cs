/*
 * Context for resource result calculation. It carries project variables, resource calendar results
 * and calculation templates by id, plus a mutable list where project messages raised during the
 * calculation can be collected.
 */
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Resource
{
    public interface IResourceCalculationResultCalculatorContext : ICalculationContextBase
    {
        Variables ProjectVariables { get; }
        Dictionary<Guid, ITemplateCalendarCalculationResult> ResourceCalendarCalculationResults { get; }
        IList<ProjectMessageTypes.ProjectMessage> ResourceResultProjectMessages { get; }
        Dictionary<Guid, IResourceCalculationTemplate> ResourceCalculationTemplatesById { get; }
    }
}
