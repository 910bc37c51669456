/*
 * Evaluates a cost schedule formula for a project and returns a decimal, or null when evaluation
 * fails. On every call it fetches the project's global defines and take-off defines through the
 * two query services and turns them into variable sets. It then places those sets, the formula and
 * the injected line formula executor into a new context and runs the executor. An
 * EvaluationException is swallowed and produces null, while any other exception propagates to the
 * caller.
 */
using System;
using System.Collections.Generic;
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CostSchedule;

using Calculations.Calculators;
using Calculations.Contexts;
using Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using Calretec.ExpertEstimation.Dtos.TakeOffSets.Query;
using Query;

public class CostScheduleQuantityCalculatorDomainService : DomainService, ICostScheduleQuantityCalculatorDomainService
{
    #region Fields

    private readonly ICostScheduleLineFormulaExecutor _costScheduleLineFormulaExecutor;

    private readonly IGlobalDefinesQueryDomainService _globalDefineQueryDomainService;
    private readonly ITakeOffDefinesQueryDomainService _takeOffDefineQueryDomainService;

    #endregion

    #region Constructor

    public CostScheduleQuantityCalculatorDomainService(ICostScheduleLineFormulaExecutor costScheduleLineFormulaExecutor, IGlobalDefinesQueryDomainService globalDefineQueryDomainService, ITakeOffDefinesQueryDomainService takeOffDefineQueryDomainService)
    {
        _costScheduleLineFormulaExecutor = costScheduleLineFormulaExecutor;
        _globalDefineQueryDomainService = globalDefineQueryDomainService;
        _takeOffDefineQueryDomainService = takeOffDefineQueryDomainService;
    }

    #endregion

    #region ICostScheduleQuantityCalculatorDomainService Implementations

    public decimal? Calculate(Guid projectId, string formula)
    {
        var context = new CostScheduleCalculationContext(formula, GetGlobalVariables(projectId), _costScheduleLineFormulaExecutor);
        // The result starts as null, so it stays null when evaluation throws an
        // EvaluationException.
        var payload = default(decimal?);

        try
        {
            // The executor is read back from the context, which holds the one injected here, and
            // it receives a fresh empty line result.
            payload = context.LineFormulaExecutor.Execute(context, new CostScheduleLineCalculationResult());
        }
        catch (Calculations.ExpressionLanguage.EvaluationException)
        {
        }

        return payload;
    }

    #endregion

    #region Helpers

    /// <summary>
    ///     Returns a collection of defines that can be accessed in cost schedule lines.
    /// </summary>
    /// <remarks>
    ///     Currently, all global defines and all take-off defines of the project are added to the collection.
    /// </remarks>
    /// <returns>
    ///     A collection of defines that can be accessed in cost schedule lines.
    /// </returns>
    private Variables GetGlobalVariables(Guid projectId)
    {
        // Global and take-off defines are kept as two separate sets instead of being merged into
        // one.
        return new Variables(
                             globalVariables: GetGlobalDefines(projectId),
                             takeOffVariables: GetTakeOffDefines(projectId)
                            );
    }

    private GlobalVariables GetGlobalDefines(Guid projectId)
    {
        var defines = new GlobalVariables();
        GlobalDefineListDto globalDefines = _globalDefineQueryDomainService.GetGlobalDefines(projectId);

        // A null response yields an empty set instead of an error.
        if (globalDefines is not null)
        {
            foreach (GlobalDefineDto globalDefine in globalDefines.GlobalDefines)
            {
                // Global defines carry a reference, while take-off defines below are set without
                // one.
                defines.SetValue(globalDefine.Name, globalDefine.Value, globalDefine.Description, globalDefine.Reference);
            }
        }

        return defines;
    }

    private GlobalVariables GetTakeOffDefines(Guid projectId)
    {
        // Take-off defines use the same GlobalVariables type as global defines.
        var defines = new GlobalVariables();
        TakeOffDefineListResponse takeOffDefines = _takeOffDefineQueryDomainService.GetTakeOffDefines(projectId);

        if (takeOffDefines is not null)
        {
            // The defines are nested two levels down in the response, under TakeOffDefineList.
            foreach (var takeOffDefine in takeOffDefines.TakeOffDefineList.TakeOffDefines)
            {
                defines.SetValue(takeOffDefine.Name, takeOffDefine.Value, takeOffDefine.Description);
            }
        }

        return defines;
    }

    #endregion
}
