/*
 * Holds the subcontractor ids selected for a comparisons report. The array starts as null and
 * notifies by property name only when a different array reference is assigned.
 */
using System;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.SubcontractorComparisons
{
	public class SubcontractorComparisonsDisplayOptionsModel: ReportDisplayOptionsModel
	{
		public Guid[] SelectedSubcontractorIds {
			get {
				return _selectedSubcontractorIds;
			}
			set {
				if (Equals(_selectedSubcontractorIds, value)) {
					return;
				}

				_selectedSubcontractorIds = value;
				NotifyOfPropertyChange(nameof(SelectedSubcontractorIds));
			}
		}

		private Guid[] _selectedSubcontractorIds;
	}
}
