/*
 * Keeps the open project's calculated totals (costs by resource type, margin, adjustments,
 * provisional sums, spread status) as the last server reply or notice gave them. Load clears
 * everything, then asks the project query service for estimated costs and margins and the spread
 * query service for spread results, and checks for cancellation between calls. The message
 * handlers then overwrite parts of that state as notices arrive, each through the same helpers
 * Load uses. Clear and UpdateFrom replace the totals under one lock, and ProjectTotal is the only
 * figure fetched fresh on every read.
 */
using System.Linq;
using System.Threading;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Client.Models;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.Projects.Query;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis.Query;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Messages;

namespace Calretec.ExpertEstimation.Client.Providers
{
    /// <summary>
    /// The calculated totals of the open project as the server last reported them: estimated costs
    /// by resource type, margin, adjustments, provisional sums and the project total. Load reads
    /// them from the project and spread query services; the server's estimated-costs, margins and
    /// spread notices keep them current.
    /// </summary>
    public class CalculatedValuesProvider : ICalculatedValuesProvider,
                                            IModelDataProvider,
                                            IHandle<EstimatedCostsUpdatedMessage>,
                                            IHandle<ProjectMarginsUpdatedMessage>,
                                            IHandle<SpreadChangedMessage>,
                                            IHandle<ClientInfrastructure.Events.Requests.Resources.GetProjectTotalRequest>
    {
        private readonly IProjectQueryService _projectQueryService;
        private readonly ISpreadAnalysisQueryService _spreadAnalysisQueryService;
        /// <summary>
        /// Held only by Clear and UpdateFrom while they assign the totals, so those two never
        /// interleave; the margin and spread fields are set outside it.
        /// </summary>
        private readonly object _lock = new object();

        public CalculatedValuesProvider(IProjectQueryService projectQueryService, ISpreadAnalysisQueryService spreadAnalysisQueryService)
        {
            _projectQueryService = projectQueryService;
            _spreadAnalysisQueryService = spreadAnalysisQueryService;
            // Starting from empty models rather than null lets consumers read every total before
            // Load has run.
            Clear();
        }

        public ResourceTypeTotalsModel DirectCosts { get; private set; }
        public ResourceTypeTotalsModel OverheadCosts { get; private set; }
        /// <summary>
        /// The server reports no breakdown of hidden costs by resource type, so this stays empty.
        /// </summary>
        public ResourceTypeTotalsModel HiddenCosts { get; private set; }
        public ResourceTypeTotalsModel RiskAndOpportunities { get; private set; }
        public ResourceTypeTotalsModel PremarginAdjustments { get; private set; }

        public decimal TotalCosts { get; private set; }
        public decimal TotalMargin { get; private set; }
        public decimal TotalPostmarginAdjustments { get; private set; }
        public decimal TotalProvisionalSums { get; private set; }

        /// <summary>
        /// Read from the server on every get, so a calculation priced against it uses the latest
        /// figure; a project not yet calculated gives 0.
        /// </summary>
        public decimal ProjectTotal => _projectQueryService.GetProjectTotal(new GetProjectTotalRequest()).ProjectTotal ?? 0m;

        public ResourceUsage ResourceUsage { get; private set; }
        public bool HasSpreadBeenPerformed { get; private set; }

        public bool IsLoaded { get; private set; }

        public void Clear()
        {
            lock (_lock)
            {
                DirectCosts = new ResourceTypeTotalsModel();
                OverheadCosts = new ResourceTypeTotalsModel();
                HiddenCosts = new ResourceTypeTotalsModel();
                RiskAndOpportunities = new ResourceTypeTotalsModel();
                PremarginAdjustments = new ResourceTypeTotalsModel();
                TotalCosts = 0m;
                TotalMargin = 0m;
                TotalPostmarginAdjustments = 0m;
                TotalProvisionalSums = 0m;
                ResourceUsage = null;
                HasSpreadBeenPerformed = false;
                IsLoaded = false;
            }
        }

        public void Load(CancellationToken cancelToken)
        {
            // Starting from a cleared state means a cancelled load leaves IsLoaded false, with
            // only the steps that ran before cancellation filled in.
            Clear();
            // Cancellation is only checked between the server calls and is not passed into them,
            // so a call already started runs to completion.
            if (cancelToken.IsCancellationRequested) { return; }

            UpdateFrom(_projectQueryService.GetEstimatedCosts(new GetEstimatedCostsRequest()).EstimatedCosts);
            if (cancelToken.IsCancellationRequested) { return; }

            LoadMargins();
            if (cancelToken.IsCancellationRequested) { return; }

            // Missing spread results or a missing summary both count as no spread performed.
            HasSpreadBeenPerformed = _spreadAnalysisQueryService.GetSpreadResults(new GetSpreadResultsRequest())
                                         .SpreadResults?.SummaryResults?.HasSpreadCalculationBeenPerformed ?? false;
            // Reached only when no check saw cancellation, so IsLoaded true means all three
            // queries were applied.
            IsLoaded = true;
        }

        public void Handle(EstimatedCostsUpdatedMessage message)
        {
            UpdateFrom(message.EstimatedCosts);
        }

        /// <summary>
        /// The notice carries the new margin total only; the post-margin adjustments are read again.
        /// </summary>
        public void Handle(ProjectMarginsUpdatedMessage message)
        {
            // LoadMargins assigns TotalMargin again from the server's reply, so the figure from
            // the notice only stands until that call returns.
            TotalMargin = message.TotalMargin;
            LoadMargins();
        }

        public void Handle(SpreadChangedMessage message)
        {
            HasSpreadBeenPerformed = message.HasSpreadBeenPerformed;
        }

        /// <summary>
        /// Answers the reports' request for the project total with ProjectTotal.
        /// </summary>
        public void Handle(ClientInfrastructure.Events.Requests.Resources.GetProjectTotalRequest request)
        {
            // Each request costs one server query through ProjectTotal; IsHandled tells the sender
            // an answer was given.
            request.ProjectTotal = ProjectTotal;
            request.IsHandled = true;
        }

        private void LoadMargins()
        {
            var margins = _projectQueryService.GetProjectMargins(new GetProjectMarginsRequest());
            TotalMargin = margins.MarginTotal;
            // Amounts are summed as they come, so adjustments of 100 and -25 give 75; missing
            // margins or a missing adjustment list give 0.
            TotalPostmarginAdjustments = margins.Margins?.PostmarginAdjustments?.Sum(a => a.Amount) ?? 0m;
        }

        private void UpdateFrom(EstimatedCostsDto estimatedCosts)
        {
            // A null DTO leaves every total unchanged, whereas a null ProjectEstimatedCosts
            // further down zeroes them.
            if (estimatedCosts == null) { return; }

            var projectCosts = estimatedCosts.ProjectEstimatedCosts;
            // The new models are filled outside the lock and swapped in together, so the lock
            // covers only the assignments and readers never see a half-built model.
            var direct = new ResourceTypeTotalsModel();
            var overhead = new ResourceTypeTotalsModel();
            var riskAndOpportunities = new ResourceTypeTotalsModel();
            var premarginAdjustments = new ResourceTypeTotalsModel();

            if (projectCosts?.ResourceTypeCosts != null)
            {
                foreach (var pair in projectCosts.ResourceTypeCosts)
                {
                    // Each resource type key gets an entry in all four models; a key whose value
                    // is null gets 0 in each, and a value with DirectTotal 500 and OverheadTotal
                    // 120 puts 500 in DirectCosts and 120 in OverheadCosts under that key.
                    direct.Totals[pair.Key] = pair.Value?.DirectTotal ?? 0m;
                    overhead.Totals[pair.Key] = pair.Value?.OverheadTotal ?? 0m;
                    riskAndOpportunities.Totals[pair.Key] = pair.Value?.RiskAndOpportunitiesTotal ?? 0m;
                    premarginAdjustments.Totals[pair.Key] = pair.Value?.PremarginAdjustmentsTotal ?? 0m;
                }
            }

            lock (_lock)
            {
                DirectCosts = direct;
                OverheadCosts = overhead;
                RiskAndOpportunities = riskAndOpportunities;
                PremarginAdjustments = premarginAdjustments;
                TotalCosts = projectCosts?.Total ?? 0m;
                // Read even when ProjectEstimatedCosts is null; HiddenCosts is not replaced here
                // and keeps the empty model set by Clear.
                TotalProvisionalSums = estimatedCosts.ProvisionalSumsTotal;
                ResourceUsage = projectCosts?.ResourceUsage;
            }
        }
    }
}
