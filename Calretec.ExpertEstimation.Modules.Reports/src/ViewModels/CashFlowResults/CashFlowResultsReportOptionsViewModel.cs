/*
 * Exposes the cash flow results report options, with the selected display period stored in the
 * options model held by the base class. The periods offered for choice are every
 * CashFlowDisplayPeriod value except None. The summary lines begin with the chosen period,
 * followed by the lines the base class yields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Storage;
using Calretec.ExpertEstimation.Dtos.Reports.CashFlow;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.CashFlowResults;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.CashFlowResults;

public class CashFlowResultsReportOptionsViewModel : ReportOptionsViewModel<CashFlowResultsReportDisplayOptionsModel, CashFlowResultsReportDto>
{
    public CashFlowResultsReportOptionsViewModel(
        IClientEventBroker clientEventBroker,
        ISecurityProvider securityProvider,
        IUserPreferenceStore userPreferenceStore)
        : base(clientEventBroker, securityProvider, userPreferenceStore)
    {
    }

    public override IEnumerable<string> Summary
    {
        get
        {
            // Summary is an iterator, so this text reflects the period current at the time each
            // enumeration runs.
            yield return $"Display results by {SelectedDisplayPeriod.ToDescription()}";

            foreach (var item in base.Summary)
            {
                yield return item;
            }
        }
    }

    /// <summary>
    /// Rebuilt on every get: Enum.GetValues lists the declared values, Except drops None, and
    /// ToArray materialises the result.
    /// </summary>
    public IEnumerable<CashFlowDisplayPeriod> AvailablePeriods =>
        ((CashFlowDisplayPeriod[])Enum.GetValues(typeof(CashFlowDisplayPeriod))).Except(new[]
        {
            CashFlowDisplayPeriod.None
        }).ToArray();

    public CashFlowDisplayPeriod SelectedDisplayPeriod
    {
        get => ReportOptionsModel.DisplayPeriod;
        set
        {
            // Equals boxes both enum values. A same-value assignment stops here without touching
            // the model or raising a notification.
            if (Equals(SelectedDisplayPeriod, value))
            {
                return;
            }

            // None is not offered in AvailablePeriods, so it is stored as Days instead. If the
            // current value is Days, setting None still passes the check above, stores Days again
            // and notifies.
            if (value == CashFlowDisplayPeriod.None)
            {
                value = CashFlowDisplayPeriod.Days;
            }

            ReportOptionsModel.DisplayPeriod = value;

            NotifyOfPropertyChange(nameof(SelectedDisplayPeriod));
        }
    }
}
