/*
 * Holds the display options for a spread results report. Each setter returns early when Equals
 * finds the new value equal to the stored one; otherwise it stores the value first and then calls
 * NotifyOfPropertyChange with the property name, so the new value can already be read when that
 * call is made. The two nullable flags treat null as a third state, separate from true and false.
 */
using System;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.SpreadResults
{
	public class SpreadResultsDisplayOptionsModel: ReportDisplayOptionsModel
	{
		private bool? _showTextOnlyItems;
		private bool? _showProvisionalSums;
		private bool _showFormulas;
		private Guid[] _selectedItemIds;
		private string[] _selectedUnits;
		private bool _showPercentageCvColumn;
		private string[] _selectedFactors;

		/// <summary>
		/// Null counts as a value in its own right. Equals(null, false) is false, so changing from
		/// null to false stores the value and notifies.
		/// </summary>
		public bool? ShowTextOnlyItems {
			get {
				return _showTextOnlyItems;
			}
			set {
				if (Equals(_showTextOnlyItems, value)) {
					return;
				}

				_showTextOnlyItems = value;
				NotifyOfPropertyChange(nameof(ShowTextOnlyItems));
			}
		}

		public bool? ShowProvisionalSums {
			get {
				return _showProvisionalSums;
			}
			set {
				if (Equals(_showProvisionalSums, value)) {
					return;
				}

				_showProvisionalSums = value;
				NotifyOfPropertyChange(nameof(ShowProvisionalSums));
			}
		}

		public bool ShowFormulas {
			get {
				return _showFormulas;
			}
			set {
				if (Equals(_showFormulas, value)) {
					return;
				}

				_showFormulas = value;
				NotifyOfPropertyChange(nameof(ShowFormulas));
			}
		}

		/// <summary>
		/// Equals compares arrays by reference. Assigning a new array with the same ids still
		/// notifies, while changing elements of the stored array in place raises nothing.
		/// </summary>
		public Guid[] SelectedItemIds {
			get {
				return _selectedItemIds;
			}
			set {
				if (Equals(_selectedItemIds, value)) {
					return;
				}

				_selectedItemIds = value;
				NotifyOfPropertyChange(nameof(SelectedItemIds));
			}
		}

		public string[] SelectedUnits {
			get {
				return _selectedUnits;
			}
			set {
				if (Equals(_selectedUnits, value)) {
					return;
				}

				_selectedUnits = value;
				NotifyOfPropertyChange(nameof(SelectedUnits));
			}
		}

		public bool ShowPercentageCvColumn {
			get {
				return _showPercentageCvColumn;
			}
			set {
				if (Equals(_showPercentageCvColumn, value)) {
					return;
				}

				_showPercentageCvColumn = value;
				NotifyOfPropertyChange(nameof(ShowPercentageCvColumn));
			}
		}

		public string[] SelectedFactors {
			get {
				return _selectedFactors;
			}
			set {
				if (Equals(_selectedFactors, value)) {
					return;
				}

				_selectedFactors = value;
				NotifyOfPropertyChange(nameof(SelectedFactors));
			}
		}
	}
}
