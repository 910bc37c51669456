/*
 * Runs a resource calculation sheet's lines through the injected sheet calculator on the client
 * and copies each line's result back onto the screen's line view models. SetId must be called
 * before Calculate, because the template id keys the result, the calculation context and both
 * server queries (the calendar totals and the sheet's managed defines). Sheet and SheetLine wrap
 * the screen's lines as the calculator's input. SheetResult collects the output in LineResults, a
 * list that is also handed to the context. After the values are copied back, a completion message
 * carrying the sheet's lock scope is published, and then the optional callback runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ResourceCalculations;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.GlobalDefines;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.ResourceCalculationTemplates.Query;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationSheets.Calculations
{
    /// <summary>
    /// Works out a resource calculation sheet screen's lines with the sheet calculator and line
    /// formula executor the server uses (global defines and the sheet's managed defines as
    /// variables, the template's calendar totals from the server), writes each line's formula result and total back to the screen's
    /// lines and announces the run with LabourResourceCalculationSheetCalculationCompletedClientMessage.
    /// </summary>
    public class ResourceCalculationSheetClientSideCalculator : IResourceCalculationSheetClientSideCalculator
    {
        private readonly IResourceCalculationSheetCalculator _sheetCalculator;
        private readonly IResourceCalculationSheetLineFormulaExecutor _lineFormulaExecutor;
        private readonly IResourceCalculationTemplatesQueryService _queryService;
        private readonly IClientEventBroker _clientEventBroker;
        /// <summary>
        /// Null until SetId is called, and Calculate refuses to run while it is null. It stays set
        /// across calls until SetId is called again.
        /// </summary>
        private Guid? _id;

        public ResourceCalculationSheetClientSideCalculator(IResourceCalculationSheetCalculator sheetCalculator,
            IResourceCalculationSheetLineFormulaExecutor lineFormulaExecutor,
            IResourceCalculationTemplatesQueryService queryService, IClientEventBroker clientEventBroker)
        {
            _sheetCalculator = sheetCalculator;
            _lineFormulaExecutor = lineFormulaExecutor;
            _queryService = queryService;
            _clientEventBroker = clientEventBroker;
        }

        /// <summary>
        /// The template's id (a template's calculation sheet has the template's id).
        /// </summary>
        public void SetId(Guid id)
        {
            _id = id;
        }

        public void Calculate(CalculationSheetViewModel calculationSheet, IEnumerable<IGlobalDefineDataModel> globalDefines,
            Action onCompletion = null)
        {
            if (_id == null)
                throw new InvalidOperationException("Id must be set prior to calling calculate.");

            // The result uses the template id as its own Id. Its LineResults list is passed to the
            // context below, so the context and the result share one list, and the loop after the
            // calculation reads that list.
            var result = new SheetResult(_id.Value);
            // Both server queries run here, on every call and before the calculator starts. A new,
            // empty message list is passed to the context for each run.
            var context = new ResourceCalculationSheetCalculationContext(_id.Value, GetVariables(_id.Value, globalDefines),
                calculationSheet.DisplayName, GetCalendarTotals(_id.Value), result.LineResults, _lineFormulaExecutor,
                new List<ProjectMessage>());

            // Sheet copies the lines' current values when it is built, so later edits to the
            // screen's lines are not seen by this run.
            _sheetCalculator.Calculate(context, new Sheet(calculationSheet), result);

            // ToDictionary throws if two screen lines share an Id, so line ids must be unique
            // within the sheet.
            var lines = calculationSheet.Items.ToDictionary(l => l.Id);
            foreach (var lineResult in result.LineResults)
            {
                // A result whose id matches no screen line is ignored. A screen line with no
                // result keeps its previous FormulaResult, Total and CompiledFormula.
                if (lines.TryGetValue(lineResult.Id, out var line))
                {
                    line.FormulaResult = lineResult.FormulaResult;
                    line.Total = lineResult.Total;
                    line.CompiledFormula = lineResult.CompiledFormula;
                }
            }

            // This is published only after every matched line has been written, so listeners see
            // the new values. The callback runs after it.
            _clientEventBroker.PublishClientMessage(new LabourResourceCalculationSheetCalculationCompletedClientMessage(calculationSheet.LockScope));
            onCompletion?.Invoke();
        }

        private ITemplateCalendarCalculatedTotals GetCalendarTotals(Guid templateId)
        {
            // The null-conditional gives null when the response is null. Those null totals are
            // passed to the context as null, not as zeros.
            var totals = _queryService.GetTemplateCalendarTotals(new GetTemplateCalendarTotalsRequest { TemplateId = templateId })?.TemplateCalendarTotal;
            return totals == null
                ? null
                : new CalendarTotals
                {
                    Total = totals.Total,
                    TotalEquivalentOrdinaryHours = totals.TotalEquivalentOrdinaryHours,
                    TotalOrdinaryHours = totals.TotalOrdinaryHours,
                    WorkingDays = totals.WorkingDays,
                    CycleDays = totals.CycleDays,
                    WorkingWeeks = totals.WorkingWeeks,
                    CycleWeeks = totals.CycleWeeks
                };
        }

        /// <summary>
        /// Global defines go into one variable set, and the sheet's managed defines, fetched from
        /// the server for this template, go into another. A null globalDefines, or a null at any
        /// step of the managed-defines path, gives an empty set instead of an exception.
        /// </summary>
        private Variables GetVariables(Guid templateId, IEnumerable<IGlobalDefineDataModel> globalDefines)
        {
            var globalVariables = new GlobalVariables();
            foreach (IGlobalDefineDataModel data in globalDefines ?? Enumerable.Empty<IGlobalDefineDataModel>())
            {
                globalVariables.SetValue(data.Name, data.Value, data.Description, data.Reference);
            }

            // The sheet's managed defines, as the server's calculation keeps them beside the
            // global defines (read from the server, where their screen saves them).
            var managedVariables = new GlobalVariables();
            var managedDefines = _queryService.GetCalculationSheet(new GetCalculationSheetRequest { TemplateId = templateId })?
                .ResourceCalculationSheet?.ManagedDefines?.ManagedDefines;
            foreach (var define in managedDefines ?? Enumerable.Empty<ManagedDefineDto>())
            {
                managedVariables.SetValue(define.Name, define.Value, define.Description, define.Reference);
            }

            // Only the first and last constructor arguments are filled: global defines first and
            // managed defines last. The four arguments between them are passed as null.
            return new Variables(globalVariables, null, null, null, null, managedVariables);
        }

        private class Sheet : IResourceCalculationSheet
        {
            public Sheet(CalculationSheetViewModel calculationSheet)
            {
                // ToArray fixes the line list when the Sheet is built, so lines added to or
                // removed from calculationSheet.Items afterwards don't reach the calculator.
                Lines = calculationSheet.Items.Select(l => (IResourceCalculationSheetLine)new SheetLine(l)).ToArray();
            }

            public IEnumerable<IResourceCalculationSheetLine> Lines { get; }

            /// <summary>
            /// Returns null here. The managed defines reach the calculation through the context's
            /// variables instead, as built in GetVariables.
            /// </summary>
            public IManagedDefines ManagedDefines => null;
        }

        private class SheetLine : IResourceCalculationSheetLine
        {
            public SheetLine(LineViewModel line)
            {
                // Copies only the line's inputs. Total, FormulaResult and CompiledFormula are not
                // carried over.
                Id = line.Id;
                LineNumber = line.LineNumber;
                Description = line.Description;
                Value = line.Value;
                Formula = line.Formula;
            }

            public Guid Id { get; }

            public int LineNumber { get; }

            public string Description { get; }

            public decimal? Value { get; }

            public string Formula { get; }
        }

        private class SheetResult : IResourceCalculationSheetCalculationResult
        {
            public SheetResult(Guid templateId)
            {
                TemplateId = templateId;
            }

            /// <summary>
            /// Id reads TemplateId, so the two are always the same value, and setting TemplateId
            /// changes both.
            /// </summary>
            public Guid Id => TemplateId;

            public decimal Total { get; set; }

            public List<IResourceCalculationSheetLineCalculationResult> LineResults { get; } = new List<IResourceCalculationSheetLineCalculationResult>();

            public Guid TemplateId { get; set; }
        }

        /// <summary>
        /// A plain holder that the server's totals are copied into field by field, so the context
        /// receives an ITemplateCalendarCalculatedTotals.
        /// </summary>
        private class CalendarTotals : ITemplateCalendarCalculatedTotals
        {
            public decimal Total { get; set; }

            public decimal TotalEquivalentOrdinaryHours { get; set; }

            public decimal TotalOrdinaryHours { get; set; }

            public decimal WorkingDays { get; set; }

            public decimal CycleDays { get; set; }

            public decimal WorkingWeeks { get; set; }

            public decimal CycleWeeks { get; set; }
        }
    }
}
