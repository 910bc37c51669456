/*
 * Holds the display options for a submission schedule report and keeps its tax options consistent.
 * Most options compare, store and notify. ShowProjectTotal, DisplayedSellTotal, ShowSalesTaxTotals
 * and ShowExcludeSalesTaxStatement also re-check the two derived IsShow…Enabled flags and call
 * each other's setters to switch off any tax option that is no longer allowed. Both flags are
 * notified before that cascade and again after it, so bindings read the final state.
 */
using System;
using System.Linq.Expressions;
using Calretec.ExpertEstimation.Modules.Reports.Enums;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.ItemSelectionModels;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.SubmissionSchedule
{
	public class SubmissionScheduleDisplayOptionsModel: ReportDisplayOptionsModel
	{
		private bool _showSignature;
		private SpreadResultsDisplayedSellTotal _displayedSellTotal;
		private bool _showSalesTaxTotals;
		private bool _showExcludesSalesTaxTotals;
		private bool _showProjectTotal = true;

		/// <summary>
		/// A new model starts with a filter that includes provisional sums and text-only items.
		/// Because it is assigned through the property, its notification fires during construction.
		/// </summary>
		public SubmissionScheduleDisplayOptionsModel()
		{
			ItemSelectionFilter = new CostScheduleItemSelectionFilterModel {
				ShowProvisionalSums = true,
				ShowTextOnlyItems = true,
			};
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

		public bool ShowResourceTypeValues {
			get {
				return _showResourceTypeValues;
			}
			set {
				if (Equals(_showResourceTypeValues, value)) {
					return;
				}

				_showResourceTypeValues = value;
				NotifyOfPropertyChange(nameof(ShowResourceTypeValues));
			}
		}

		public bool ShowTermsAndConditions {
			get {
				return _showTermsAndConditions;
			}
			set {
				if (Equals(_showTermsAndConditions, value)) {
					return;
				}

				_showTermsAndConditions = value;
				NotifyOfPropertyChange(nameof(ShowTermsAndConditions));
			}
		}

		public bool ShowSignature {
			get {
				return _showSignature;
			}
			set {
				if (Equals(_showSignature, value)) {
					return;
				}

				_showSignature = value;
				NotifyOfPropertyChange(nameof(ShowSignature));

				// Turning the signature off also clears the witness; turning it on leaves
				// ShowWitness as it is.
				if (!value) {
					ShowWitness = false;
				}
			}
		}

		public bool ShowWitness {
			get {
				return _showWitness;
			}
			set {
				if (Equals(_showWitness, value)) {
					return;
				}

				_showWitness = value;
				NotifyOfPropertyChange(nameof(ShowWitness));
			}
		}

		public bool ShowProjectTotal {
			get {
				return _showProjectTotal;
			}
			set {
				if (_showProjectTotal == value) {
					return;
				}

				_showProjectTotal = value;
				NotifyOfPropertyChange(
					nameof(IsShowSalesTaxTotalsEnabled)
				);
				NotifyOfPropertyChange(
					nameof(IsShowExcludeTaxStatementEnabled)
				);
				NotifyOfPropertyChange(nameof(ShowProjectTotal));
				// Hiding the project total forces SellTotalExcludingTax through the
				// DisplayedSellTotal setter, which can itself clear the exclude-tax statement.
				if (!value) {
					DisplayedSellTotal =
						SpreadResultsDisplayedSellTotal.SellTotalExcludingTax;
				}
				// Once the project total is hidden, neither tax option is enabled. For example,
				// with project total and sales tax totals on, setting the project total to false
				// makes IsShowSalesTaxTotalsEnabled false, so ShowSalesTaxTotals is set to false.
				if (!IsShowSalesTaxTotalsEnabled && _showSalesTaxTotals) {
					ShowSalesTaxTotals = false;
				}
				if (
					!IsShowExcludeTaxStatementEnabled
					&& _showExcludesSalesTaxTotals
				) {
					ShowExcludeSalesTaxStatement = false;
				}
				NotifyOfPropertyChange(
					() => IsShowSalesTaxTotalsEnabled
				);
				NotifyOfPropertyChange(
					() => IsShowExcludeTaxStatementEnabled
				);
			}
		}

		public bool IsShowSalesTaxTotalsEnabled {
			get {
				return ShowProjectTotal && !ShowExcludeSalesTaxStatement;
			}
		}

		/// <summary>
		/// The statement is allowed only when the project total is shown, the sell total is
		/// SellTotalExcludingTax and sales tax totals are off. Together these setters keep the
		/// statement and sales tax totals from both being on.
		/// </summary>
		public bool IsShowExcludeTaxStatementEnabled {
			get {
				return ShowProjectTotal
					&& DisplayedSellTotal
						== SpreadResultsDisplayedSellTotal.SellTotalExcludingTax
					&& !ShowSalesTaxTotals;
			}
		}

		public bool ShowExcludeSalesTaxStatement {
			get {
				return _showExcludesSalesTaxTotals;
			}
			set {
				if (Equals(_showExcludesSalesTaxTotals, value)) {
					return;
				}

				// A request to turn the statement on becomes false while the statement is not
				// enabled, and if the stored value is already false the setter returns silently.
				// For example, with sales tax totals on, setting true does nothing. Turning the
				// statement off always succeeds.
				var newValue = value && IsShowExcludeTaxStatementEnabled;
				if (_showExcludesSalesTaxTotals == newValue) {
					return;
				}

				_showExcludesSalesTaxTotals = newValue;
				NotifyOfPropertyChange(
					nameof(IsShowSalesTaxTotalsEnabled)
				);
				NotifyOfPropertyChange(
					nameof(ShowExcludeSalesTaxStatement)
				);
				if (value) {
					ShowSalesTaxTotals = false;
				}
				NotifyOfPropertyChange(() => IsShowExcludeTaxStatementEnabled);
				NotifyOfPropertyChange(() => IsShowSalesTaxTotalsEnabled);
			}
		}

		public bool ShowSalesTaxTotals {
			get {
				return _showSalesTaxTotals;
			}
			set {
				if (_showSalesTaxTotals == value) {
					return;
				}

				_showSalesTaxTotals = value;
				NotifyOfPropertyChange(
					nameof(IsShowExcludeTaxStatementEnabled)
				);
				NotifyOfPropertyChange(
					nameof(ShowSalesTaxTotals)
				);
				// Turning sales tax totals on clears the statement, because the two exclude each
				// other. Turning them off re-checks whether a statement that is still on remains
				// allowed.
				if (value) {
					ShowExcludeSalesTaxStatement = false;
				}
				else if (
					!IsShowExcludeTaxStatementEnabled
					&& _showExcludesSalesTaxTotals
				) {
					ShowExcludeSalesTaxStatement = false;
				}
				NotifyOfPropertyChange(() => IsShowSalesTaxTotalsEnabled);
				NotifyOfPropertyChange(() => IsShowExcludeTaxStatementEnabled);
			}
		}

		public SpreadResultsDisplayedSellTotal DisplayedSellTotal {
			get {
				return _displayedSellTotal;
			}
			set {
				if (_displayedSellTotal == value) {
					return;
				}

				_displayedSellTotal = value;
				NotifyOfPropertyChange(
					nameof(IsShowExcludeTaxStatementEnabled)
				);
				NotifyOfPropertyChange(
					nameof(DisplayedSellTotal)
				);
				// For example, if the statement is on and the sell total changes away from
				// SellTotalExcludingTax, the enabled flag becomes false and the statement is
				// cleared.
				if (
					!IsShowExcludeTaxStatementEnabled
					&& _showExcludesSalesTaxTotals
				) {
					ShowExcludeSalesTaxStatement = false;
				}
				NotifyOfPropertyChange(() => IsShowSalesTaxTotalsEnabled);
				NotifyOfPropertyChange(() => IsShowExcludeTaxStatementEnabled);
			}
		}

		public bool HideProvisionalSuffixFromProvisionalItemDescriptions {
			get {
				return _hideProvisionalSuffixFromProvisionalItemDescriptions;
			}
			set {
				if (
					Equals(
						_hideProvisionalSuffixFromProvisionalItemDescriptions,
						value
					)
				) {
					return;
				}

				_hideProvisionalSuffixFromProvisionalItemDescriptions = value;
				NotifyOfPropertyChange(
					nameof(
						HideProvisionalSuffixFromProvisionalItemDescriptions
					)
				);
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

		/// <summary>
		/// Always true for this report, whatever the base class returns.
		/// </summary>
		public override bool ShowUserDefinedPageBreaksOption {
			get {
				return true;
			}
		}

		public string SalesTaxLabel {
			get {
				return _salesTaxLabel;
			}
			set {
				// The ordinal comparison is case-sensitive, so a change in letter case alone
				// notifies; two nulls count as equal.
				if (string.Equals(_salesTaxLabel, value, StringComparison.Ordinal)) {
					return;
				}

				_salesTaxLabel = value;
				NotifyOfPropertyChange(nameof(SalesTaxLabel));
			}
		}

		public CostScheduleItemSelectionFilterModel ItemSelectionFilter {
			get {
				return _itemSelectionFilter;
			}
			set {
				// Only a different instance notifies. Changes made inside the current filter do
				// not raise ItemSelectionFilter.
				if (ReferenceEquals(_itemSelectionFilter, value)) {
					return;
				}

				_itemSelectionFilter = value;
				NotifyOfPropertyChange(nameof(ItemSelectionFilter));
			}
		}

		private string[] _selectedUnits;
		private string[] _selectedFactors;
		private Guid[] _selectedItemIds;
		private bool _showResourceTypeValues;
		private bool _showTermsAndConditions;
		private bool _showWitness;
		private bool _hideProvisionalSuffixFromProvisionalItemDescriptions;
		private bool _showPercentageCvColumn;
		private string _salesTaxLabel;
		private CostScheduleItemSelectionFilterModel _itemSelectionFilter;
	}
}
