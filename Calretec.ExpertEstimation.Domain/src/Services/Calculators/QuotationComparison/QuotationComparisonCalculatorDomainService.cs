/*
 * Runs the scheduled quotation comparison calculation for one project and writes the outcome. It
 * builds a calculation context from the scheduled context and hands it to the comparison
 * calculator. It then replaces the project's stored comparison results, schedules a replacement of
 * the project's quotation comparison messages, and raises a fact carrying the new results. A
 * cancellation seen after calculation returns before anything is written, so stored results stay
 * as they were.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisonQuotes;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Services.Calculators.QuotationComparison.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.QuotationComparison.ContextBuilders;
using Calretec.ExpertEstimation.Domain.Services.Controller.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Exceptions.QuotationComparison;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.ProjectMessageTypes.QuotationComparison;
using Calretec.ExpertEstimation.Services.Calculators.QuotationComparison;
using Calretec.ExpertEstimation.Domain.Entities.CalculationAggregate;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.QuotationComparison
{
    /// <summary>
    /// The attribute ties this service to the QuotationComparisons scheduled calculation type.
    /// </summary>
    [Calculates(ScheduledCalculationType.QuotationComparisons)]
    public class QuotationComparisonCalculatorDomainService : DomainServiceThatWritesAggregates, IDoCalculations
    {
        private readonly IQuotationComparisonCalculationContextBuilder
            _quotationComparisonCalculationContextBuilder;

        private readonly IProjectMessageManagementDomainService _projectMessageManagementDomainService;

        private readonly IQuotationComparisonCalculator _quotationComparisonCalculator;

        private readonly IQuotationComparisonCalculationResultControllerService
            _quotationComparisonCalculationResultControllerService;

        public QuotationComparisonCalculatorDomainService(
            IUnitOfWork unitOfWork,
            IQuotationComparisonCalculationContextBuilder quotationComparisonCalculationContextBuilder,
            IProjectMessageManagementDomainService projectMessageManagementDomainService,
            IQuotationComparisonCalculator quotationComparisonCalculator,
            IQuotationComparisonCalculationResultControllerService
                quotationComparisonCalculationResultControllerService) : base(unitOfWork)
        {
            _quotationComparisonCalculationContextBuilder = quotationComparisonCalculationContextBuilder;
            _projectMessageManagementDomainService = projectMessageManagementDomainService;
            _quotationComparisonCalculator = quotationComparisonCalculator;
            _quotationComparisonCalculationResultControllerService =
                quotationComparisonCalculationResultControllerService;
        }

        public void Calculate(ProjectScheduledCalculationContext scheduledCalculationContext)
        {
            // The built context carries the cancellation token, comparisons, results and project
            // messages that the steps below share.
            var context = _quotationComparisonCalculationContextBuilder.Build(scheduledCalculationContext);

            _quotationComparisonCalculator.Calculate(context);

            // The calculator stops early on cancellation without signalling it, so this check
            // keeps partial results from replacing stored ones.
            if (scheduledCalculationContext.CancellationToken.IsCancellationRequested)
            {
                return;
            }

            // Results are fetched for write under this service's UnitOfWork before the Replace and
            // write-back update that follow.
            _quotationComparisonCalculationResultControllerService.GetForWrite(scheduledCalculationContext.ProjectId,
                UnitOfWork);

            // Replace receives a snapshot array of every result the calculator added for this
            // project.
            _quotationComparisonCalculationResultControllerService.Replace(
                scheduledCalculationContext.ProjectId,
                context.Results.ToArray());

            _quotationComparisonCalculationResultControllerService.UpdateLastCalculatedOnWriteBack();

            // Message replacement is registered as a UnitOfWork callback instead of running now.
            // Because ToArray sits inside the lambda, context.ProjectMessages is read only when
            // the callback runs.
            UnitOfWork.AddProjectMessageUpdateCallback(() =>
                _projectMessageManagementDomainService.ReplaceMessagesForProjectSource(
                    scheduledCalculationContext.ProjectId,
                    ProjectMessageSource.QuotationComparison,
                    context.ProjectMessages.ToArray()));

            // The fact is raised with its own array copy of the same results passed to Replace.
            DomainFacts.Raise(new QuotationComparisonQuoteResultsCalculated(scheduledCalculationContext.ProjectId,
                context
                    .Results.ToArray()));
        }
    }
}
