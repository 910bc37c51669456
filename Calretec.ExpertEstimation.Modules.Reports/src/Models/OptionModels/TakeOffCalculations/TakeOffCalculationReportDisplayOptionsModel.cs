/*
 * Holds the take-off set ids chosen for a take-off calculation report. The selection starts as an
 * empty array rather than null and notifies only when a different array reference is assigned.
 */
using System;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.TakeOffCalculations
{
	public class TakeOffCalculationReportDisplayOptionsModel: ReportDisplayOptionsModel
	{
		public Guid[] SelectedTakeOffSetIds {
			get {
				return _selectedTakeOffSetIds;
			}
			set {
				if (Equals(_selectedTakeOffSetIds, value)) {
					return;
				}

				_selectedTakeOffSetIds = value;
				NotifyOfPropertyChange(nameof(SelectedTakeOffSetIds));
			}
		}

		private Guid[] _selectedTakeOffSetIds = Array.Empty<Guid>();
	}
}
