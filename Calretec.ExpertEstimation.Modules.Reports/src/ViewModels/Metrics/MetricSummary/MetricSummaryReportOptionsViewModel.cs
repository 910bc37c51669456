/*
 * Supplies the options for the metric summary report. It uses the shared metric selection and adds
 * only a selection count ahead of the base summary lines.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Storage;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.Metrics.MetricSummary;
using Calretec.ExpertEstimation.Security;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.Metrics.MetricSummary
{
    public sealed class MetricSummaryReportOptionsViewModel : MetricReportOptionsViewModelBase<MetricSummaryReportDisplayOptionsModel, MetricSummaryReportDto, MetricReportDto>
    {
        public MetricSummaryReportOptionsViewModel(
            IClientEventBroker clientEventBroker,
            IUserPreferenceStore userPreferenceStore,
            ISecurityProvider securityProvider) : base(
            clientEventBroker,
            userPreferenceStore,
            securityProvider)
        {
        }

        /// <summary>
        /// Unlike the details options, the count line is always produced, so an empty list reads
        /// "0/0 metrics selected".
        /// </summary>
        public override IEnumerable<string> Summary
        {
            get
            {
                yield return Metrics.Count(metric => metric.IsSelected) + "/" + Metrics.Count() + " metrics selected";

                foreach (var item in base.Summary)
                    yield return item;
            }
        }
    }
}
