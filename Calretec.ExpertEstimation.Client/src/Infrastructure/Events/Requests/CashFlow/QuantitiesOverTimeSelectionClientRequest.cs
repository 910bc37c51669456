using System;
using Calretec.ExpertEstimation.Client.ViewModels.CashFlow.QuantitiesOverTime;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.CashFlow
{
    /// <summary>
    /// Asks the quantities over time screen of the scope for its selection: the selected rows and
    /// the dates of the selected quantity cells. Both stay empty when no screen answers.
    /// </summary>
    public class QuantitiesOverTimeSelectionClientRequest<TDataModel> : ScopedClientRequestBase
        where TDataModel : CostScheduleItemDataModel
    {
        public QuantitiesOverTimeSelectionClientRequest(Guid scopeId) : base(scopeId)
        {
        }

        public QuantitiesOverTimeItemViewModel<TDataModel>[] SelectedItems { get; set; } = Array.Empty<QuantitiesOverTimeItemViewModel<TDataModel>>();

        public DateTime[] SelectedDates { get; set; } = Array.Empty<DateTime>();
    }
}
