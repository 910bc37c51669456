/*
 * Assembles take-off report data for the project named in the request context.
 * GetTakeOffCalculationsReportData loads the project's take-off sets and passes each requested set
 * to GetTakeOffCalculationReport. It combines those per-set reports with project messages, the
 * project's tender number and a lookup of every set by Id. GetTakeOffCalculationReport
 * recalculates one set through the take-off calculator. It then turns each take-off line and its
 * matched calculation result into a line DTO through CreateTakeOffCalculationSetLineReport, whose
 * highlight comes from GetHighlightColour and the request's formatting settings.
 */
using Calretec.ExpertEstimation;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Dtos.Reports.Query;
using Calretec.ExpertEstimation.Dtos.Reports.TakeOff;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Report
{
    /// <summary>
    /// Builds the take-off report: recalculates each requested take-off set and lists its lines,
    /// totals, attributes and highlights alongside project messages and the tender number.
    /// </summary>
    public class TakeOffReportDomainService : DomainService, ITakeOffReportDomainService
    {
        private readonly ITakeOffSetRepository _takeOffSetRepository;
        private readonly ITakeOffCalculator _takeOffCalculator;
        private readonly ITakeOffLineFormulaExecutor _takeOffLineFormulaExecutor;
        private readonly IProjectMessagesQueryDomainService _projectMessagesQueryDomainService;
        private readonly IProjectRepository _projectRepository;

        public TakeOffReportDomainService(
            ITakeOffSetRepository takeOffSetRepository,
            ITakeOffCalculator takeOffCalculator,
            ITakeOffLineFormulaExecutor takeOffLineFormulaExecutor,
            IProjectMessagesQueryDomainService projectMessagesQueryDomainService,
            IProjectRepository projectRepository)
        {
            this._takeOffSetRepository = takeOffSetRepository;
            this._takeOffCalculator = takeOffCalculator;
            this._takeOffLineFormulaExecutor = takeOffLineFormulaExecutor;
            this._projectMessagesQueryDomainService = projectMessagesQueryDomainService;
            this._projectRepository = projectRepository;
        }

        /// <summary>
        /// The request's current context supplies the project Id for every lookup, while its
        /// formatting settings are used only for the lines of requested sets.
        /// </summary>
        public GetTakeOffSetsReportResponse GetTakeOffCalculationsReportData(
            RequestBase<GetTakeOffSetsReportRequest> request)
        {
            // Every take-off set of the project is loaded, because TakeOffSetsById below covers
            // all of them, not only the requested ones.
            var takeOffSets = this._takeOffSetRepository.GetForRead(request.CurrentContext.ProjectId, false);

            var response = (GetTakeOffSetsReportResponse)null;

            var calcs = new List<TakeOffCalculationReportDto>();

            // With no requested Ids the report still returns, with an empty calculation list;
            // requested Ids that match no set are skipped without error.
            if (!request.Request.TakeOffSetIds.IsNullOrEmpty())
            {
                // Sets come out in repository order, not in the order of the requested Ids, and an
                // Id listed twice still yields one entry because Contains only tests membership.
                // ToArray runs every recalculation here, before messages and the project are
                // loaded.
                calcs.AddRange(takeOffSets.Items
                    .Where(to => request.Request.TakeOffSetIds.Contains(to.Id))
                    .Select(takeOff => GetTakeOffCalculationReport(takeOff, request.Request.FormattingSettings))
                    .ToArray());
            }


            // The per-set message lists created in GetTakeOffCalculationReport are not merged into
            // these messages.
            var projectMessageDtos = this._projectMessagesQueryDomainService.GetProjectMessageDtos(request.CurrentContext.ProjectId).ProjectMessages;

            var project = this._projectRepository.GetForRead(request.CurrentContext.ProjectId, false);

            // ToDictionary throws ArgumentException if two sets share an Id, so set Ids must be
            // unique within the project for the report to build.
            var reportDto = new TakeOffCalculationsReportDto(projectMessageDtos, project.TenderNumber)
            {
                TakeOffSetsById = takeOffSets.Items.ToDictionary(k => k.Id, v => new TakeOffSetDto(v)),
                TakeOffCalculations = calcs
            };

            response = new GetTakeOffSetsReportResponse
            {
                ReportDto = reportDto
            };
            return response;
        }

        private TakeOffCalculationReportDto GetTakeOffCalculationReport(ITakeOffSet takeOffSet, FormattingDto formatting)
        {
            // Totals are recalculated here rather than read from storage; the empty global
            // variables and null scopes mean each set is evaluated on its own, without values from
            // other sets or the project.
            var result = new TakeOffCalculationResult();
            // allLines is the same LineResults collection held by result, so the context and the
            // result share one list of line results.
            var context = new TakeOffCalculationContext(
                contextId: takeOffSet.Id,
                takeoffSetName: takeOffSet.Name,
                variables: new Variables(new GlobalVariables(), null, null, null, null, null),
                allLines: result.LineResults,
                projectMessageSource: ProjectMessageTypes.ProjectMessageSource.TakeOff,
                lineFormulaExecutor: this._takeOffLineFormulaExecutor,
                projectMessages: new List<ProjectMessage>());

            // The last argument maps each attribute Id to its name; duplicate attribute Ids make
            // ToDictionary throw before the calculation starts.
            this._takeOffCalculator.Calculate(
                context,
                takeOffSet.TakeOff,
                result,
                takeOffSet.TakeOffAttributeList.Items.ToDictionary(k => k.Id, v => v.Name));

            // This runs after Calculate has been given result, so lines are matched against
            // whatever LineResults holds by then. A line with no result of the same line number
            // gets a null result, and if several results share a number the first one is used.
            var takeOffLines = takeOffSet.TakeOff.Lines
                .Select(line => CreateTakeOffCalculationSetLineReport(line, takeOffSet.ReferenceName, result.LineResults.FirstOrDefault(lineResult => lineResult.LineNumber == line.LineNumber), formatting))
                .ToList();

            // Attributes follow the attribute list's own order and are listed whether or not any
            // line carries a value for them.
            var attributes = takeOffSet.TakeOffAttributeList.Items
                .Select(GetTakeOffAttributeReport)
                .ToList();

            var dto = new TakeOffCalculationReportDto()
            {
                TakeOffSetName = takeOffSet.Name,
                TakeOffSetDescription = takeOffSet.Description,
                TakeOffSetReferenceName = takeOffSet.ReferenceName,
                CalculationLines = takeOffLines,
                Attributes = attributes
            };
            return dto;
        }

        private static TakeOffAttributeReportDto GetTakeOffAttributeReport(ITakeOffAttribute attribute)
        {
            // Only Id, name and description are carried; the per-line attribute values are
            // reported on each line instead.
            var dto = new TakeOffAttributeReportDto()
            {
                Id = attribute.Id,
                Name = attribute.Name,
                Description = attribute.Description
            };
            return dto;
        }

        private TakeOffCalculationLineReportDto CreateTakeOffCalculationSetLineReport(
            ITakeOffLine tol,
            string referenceName,
            ITakeOffLineCalculationResult tolResult,
            FormattingDto formatting)
        {
            // A formula made only of whitespace counts as no formula, so such a line can still get
            // the summation colour.
            var isFormula = !string.IsNullOrWhiteSpace(tol.Formula);
            // Without a matched result the line is treated as not a summation line, and its Total
            // below stays null.
            var isSummation = tolResult?.IsSummationLine ?? false;

            // Define is empty for a line without one; otherwise it is formatted from the set's
            // reference name and the line's define, so the define is named together with its set.
            // AttributeValues is a new dictionary filled from the line's values, so the DTO does
            // not share the line's dictionary.
            var dto = new TakeOffCalculationLineReportDto
            {
                LineNumber = tol.LineNumber,
                Formula = tol.Formula,
                Comment = tol.Comment,
                Define = string.IsNullOrWhiteSpace(tol.Define)
                    ? string.Empty
                    : "#{0}.{1}".FormatWith(referenceName, tol.Define),
                AttributeValues = new Dictionary<Guid, decimal?>(tol.AttributeValues),
                Total = tolResult?.Total,
                IsBold = tol.IsBold,
                IsItalics = tol.IsItalics,
                IsUnderlined = tol.IsUnderlined,
                Highlight = GetHighlightColour(tol, isFormula, isSummation, formatting),
            };
            return dto;
        }

        /// <summary>
        /// Highlight precedence: a colour set on the line wins, then the formula colour, then the
        /// summation colour; a line matching none gets null, meaning no highlight.
        /// </summary>
        private SerializableColor GetHighlightColour(ITakeOffLine tol, bool isFormula, bool isSummation, FormattingDto formatting)
        {
            // Example: a formula line with its own colour returns that colour, while a plain line
            // with a summation result and no colour of its own returns
            // formatting.TakeOffSummationHighlight.
            if (tol.Highlight.HasValue)
            {
                return (SerializableColor)tol.Highlight;
            }
            // A formula line that is also a summation line takes the formula colour, because this
            // check runs first.
            if (isFormula)
            {
                return formatting.TakeOffFormulaHighlight;
            }
            if (isSummation)
            {
                return formatting.TakeOffSummationHighlight;
            }
            return null;
        }
    }
}
