/*
 * Supplies the options for the metric details report. It adds a show-define-values flag on top of
 * the shared metric selection in the base class. The flag appears first in the summary lines and
 * is copied over when the base migrates stored user preferences during SetData.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Storage;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.Metrics.MetricDetails;
using Calretec.ExpertEstimation.Security;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.Metrics.MetricDetails
{
    public class MetricDetailsReportOptionsViewModel : MetricReportOptionsViewModelBase<MetricDetailsReportDisplayOptionsModel, MetricDetailsReportDto, MetricCalculationSheetReportDto>
    {
        public MetricDetailsReportOptionsViewModel(
            IClientEventBroker clientEventBroker,
            IUserPreferenceStore userPreferenceStore,
            ISecurityProvider securityProvider) : base(
            clientEventBroker,
            userPreferenceStore,
            securityProvider)
        {
        }

        /// <summary>
        /// Lines are produced lazily in a fixed order: the define-values line, then the selection
        /// count, then the base lines. With 3 of 5 metrics ticked the count reads "3/5 metrics
        /// selected". The count line is left out when the list is empty.
        /// </summary>
        public override IEnumerable<string> Summary
        {
            get
            {
                if (ReportOptionsModel.ShowDefineValue)
                    yield return "Show define values";

                if (Metrics is not null && Metrics.Any())
                    yield return Metrics.Count(metric => metric.IsSelected) + "/" + Metrics.Count() + " metrics selected";

                foreach (var item in base.Summary)
                    yield return item;
            }
        }

        /// <summary>
        /// The base runs first so the title is copied before this report's own flag.
        /// </summary>
        protected override void MigrateReportOptions(MetricDetailsReportDisplayOptionsModel options)
        {
            base.MigrateReportOptions(options);
            
            ReportOptionsModel.ShowDefineValue = options.ShowDefineValue;
        }
    }
}
