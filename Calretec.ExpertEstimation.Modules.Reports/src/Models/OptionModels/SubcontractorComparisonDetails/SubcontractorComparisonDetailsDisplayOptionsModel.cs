/*
 * Holds which subcontractors a comparison details report selects and whether excluded
 * subcontractors are shown. Each setter returns when Equals finds the value unchanged; otherwise
 * it stores the value and notifies by property name.
 */
using System;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.SubcontractorComparisonDetails
{
	public class SubcontractorComparisonDetailsDisplayOptionsModel: ReportDisplayOptionsModel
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

		public bool ShowExcludedSubcontractors {
			get {
				return _showExcludedSubcontractors;
			}
			set {
				if (Equals(_showExcludedSubcontractors, value)) {
					return;
				}

				_showExcludedSubcontractors = value;
				NotifyOfPropertyChange(nameof(ShowExcludedSubcontractors));
			}
		}

		/// <summary>
		/// SelectedSubcontractorIds stays null until it is assigned.
		/// </summary>
		private Guid[] _selectedSubcontractorIds;
		private bool _showExcludedSubcontractors;
	}
}
