/*
 * Recalculates every take-off set of a scheduled project and copies each line total into the
 * define named after that line, collecting project messages along the way. Calculate loads the
 * sets for writing, builds a calculation context per set over lazily loaded global variables, runs
 * the take-off calculator, then updates the defines whose values differ. After the loop it
 * registers a unit-of-work callback that replaces the project's messages for the global-defines
 * source. It then raises a fact listing the changed define names. Cancellation is checked before
 * each set and before the fact is raised.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate;
using Calretec.ExpertEstimation.Domain.Facts.TakeOffDefines;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.Domain.Entities.CalculationAggregate;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.TakeOff;

[Calculates(ScheduledCalculationType.TakeOffs)]
public class TakeOffsCalculatorDomainService : DomainServiceThatWritesAggregates, IDoCalculations
{
    private readonly IGlobalVariablesQueryDomainService _globalVariablesQueryDomainService;
    private readonly ITakeOffSetRepository              _takeOffSetRepository;
    private readonly ITakeOffCalculator                 _takeOffCalculator;
    private readonly ITakeOffLineFormulaExecutor        _takeOffLineFormulaExecutor;
    private readonly IProjectMessageManagementDomainService _projectMessageManagementDomainService;
    /// <summary>
    /// Set at the start of Calculate and read by the GlobalVariables getter, so it must be assigned
    /// before the first context is built.
    /// </summary>
    private          Guid                               _projectId;
    private          GlobalVariables                    _globalVariables;

    public TakeOffsCalculatorDomainService(
        IUnitOfWork                             unitOfWork,
        IGlobalVariablesQueryDomainService      globalVariablesQueryDomainService,
        ITakeOffSetRepository                   takeOffSetRepository,
        ITakeOffCalculator                      takeOffCalculator,
        ITakeOffLineFormulaExecutor             takeOffLineFormulaExecutor,
        IProjectMessageManagementDomainService projectMessageManagementDomainService) : base(unitOfWork)
    {
        _globalVariablesQueryDomainService = globalVariablesQueryDomainService;
        _takeOffSetRepository              = takeOffSetRepository;
        _takeOffCalculator                 = takeOffCalculator;
        _takeOffLineFormulaExecutor        = takeOffLineFormulaExecutor;
        _projectMessageManagementDomainService = projectMessageManagementDomainService;
    }

    public void Calculate(ProjectScheduledCalculationContext scheduledCalculationContext)
    {
        _projectId = scheduledCalculationContext.ProjectId;
        var takeoffSets = _takeOffSetRepository.GetForWrite(_projectId, UnitOfWork);
        var projectMessages = new List<ProjectMessage>();
        var changedDefineNames = new List<string>();

        foreach (var takeOffSet in takeoffSets.Items)
        {
            if (scheduledCalculationContext.CancellationToken.IsCancellationRequested)
            {
                // Returning here skips the message callback and the fact, but defines already
                // updated for earlier sets keep their new values.
                return;
            }

            var results = new TakeOffCalculationResult();
            var ctx = CreateContext(takeOffSet, results, projectMessages);
            // ToDictionary throws if two attributes share an Id; the map turns attribute Ids into
            // names for the calculator.
            var tofLookup = takeOffSet.TakeOffAttributeList.Items.ToDictionary(k => k.Id, v => v.Name);
            _takeOffCalculator.Calculate(ctx, takeOffSet.TakeOff, results, tofLookup);
            var linesLookUp = takeOffSet.TakeOff.Lines.ToDictionary(k => k.Id);
            foreach (var calculationResult in results.LineResults)
            {
                // The indexer throws if a result carries an Id that is not among this set's lines.
                var line = linesLookUp[calculationResult.Id];
                if (line.Define.IsNotNullOrWhiteSpace())
                {
                    // Define names are qualified by the set's reference name, so reference "Walls"
                    // and line define "Area" match the define "Walls.Area"; a line naming no
                    // existing define is skipped.
                    var define = takeOffSet.TakeOffDefineList.Items.FirstOrDefault(d => d.Name == takeOffSet.ReferenceName + "." + line.Define);
                    if (define != null)
                    {
                        // A null total counts as 0, so a define holding 5 with a null total is set
                        // to 0 and recorded as changed. Equal values are left alone, so they are
                        // not reported.
                        if (define.Value != calculationResult.Total.GetValueOrDefault(0))
                        {
                            define.SetValue(calculationResult.Total.GetValueOrDefault(0));
                            changedDefineNames.Add(define.Name);
                        }
                    }
                }
            }
        }

        // Registered only after every set has run, so one list of messages from all sets replaces
        // the stored messages for this source.
        UnitOfWork.AddProjectMessageUpdateCallback(() =>
        {
            _projectMessageManagementDomainService.ReplaceMessagesForProjectSource(scheduledCalculationContext.ProjectId,
                                                                                   ProjectMessageSource.GlobalDefinesMetadata, projectMessages.ToArray());
        });


        // By this point the message callback is already registered, so cancellation here
        // suppresses only the fact.
        if (scheduledCalculationContext.CancellationToken.IsCancellationRequested)
        {
            return;
        }

        DomainFacts.Raise(new TakeOffDefinesCalculated(_projectId, changedDefineNames));
    }

    private TakeOffCalculationContext CreateContext(ITakeOffSet takeoffSet,
                                                    TakeOffCalculationResult results,
                                                    List<ProjectMessage> projectMessages)
    {
        // Each set gets a fresh Variables over the shared GlobalVariables. The context also
        // receives the result's line list and the shared message list, so messages from all sets
        // accumulate in one place.
        return new TakeOffCalculationContext(takeoffSet.Id,
                                             takeoffSet.Name,
                                             new Variables(GlobalVariables),
                                             results.LineResults,
                                             ProjectMessageSource.GlobalDefinesMetadata,
                                             _takeOffLineFormulaExecutor,
                                             projectMessages);
    }

    private GlobalVariables GlobalVariables
    {
        // Loaded on first access and then cached for the lifetime of this instance, using whatever
        // _projectId holds at that moment.
        get { return _globalVariables ??= _globalVariablesQueryDomainService.GetGlobalVariables(_projectId).GlobalVariables; }
    }
}
