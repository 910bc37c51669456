/*
 * Holds the display options for a subcontractor comparison report: grouping, selected
 * subcontractors, visibility of cost estimate and independent cost estimate lines, a resource
 * grouping depth, and whether parent and heading items appear. Each setter compares with
 * object.Equals and returns when the value is equal; otherwise it stores the value and calls
 * NotifyOfPropertyChange with the property name. Both visibility fields start at NoCostEstimates,
 * and every other field starts at its type default.
 */
using System;
using Calretec.ExpertEstimation.Modules.Reports.Enums;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.SubcontractorComparisonSubcontractorDetails
{
	public class SubcontractorComparisonSubcontractorDetailsDisplayOptionsModel: ReportDisplayOptionsModel
	{
		private SubcontractorComparisonSubcontractorDetailsDisplayGrouping _groupingType;
		private Guid[] _selectedSubcontractorIds;
		/// <summary>
		/// Field initialisers bypass the setters, so a new model reports NoCostEstimates for both
		/// visibilities without raising any notification.
		/// </summary>
		private CostEstimateLineVisibility _independentCostEstimateLineVisibility = CostEstimateLineVisibility.NoCostEstimates;
		private CostEstimateLineVisibility _costEstimateLineVisibility = CostEstimateLineVisibility.NoCostEstimates;
		private int _groupResourceDepth;
		private bool _showParentAndHeadingItems;

		public SubcontractorComparisonSubcontractorDetailsDisplayGrouping GroupingType {
			get {
				return _groupingType;
			}
			set {
				if (object.Equals(_groupingType, value)) {
					return;
				}

				_groupingType = value;
				NotifyOfPropertyChange(nameof(GroupingType));
			}
		}

		/// <summary>
		/// Arrays compare by reference here. Only a different array instance notifies, even when
		/// its ids are the same.
		/// </summary>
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

		public CostEstimateLineVisibility IndependentCostEstimateLineVisibility {
			get {
				return _independentCostEstimateLineVisibility;
			}
			set {
				if (object.Equals(_independentCostEstimateLineVisibility, value)) {
					return;
				}

				_independentCostEstimateLineVisibility = value;
				NotifyOfPropertyChange(nameof(IndependentCostEstimateLineVisibility));
			}
		}

		public CostEstimateLineVisibility CostEstimateLineVisibility {
			get {
				return _costEstimateLineVisibility;
			}
			set {
				if (object.Equals(_costEstimateLineVisibility, value)) {
					return;
				}

				_costEstimateLineVisibility = value;
				NotifyOfPropertyChange(nameof(CostEstimateLineVisibility));
			}
		}

		/// <summary>
		/// Any int is stored, including zero and negative values, because the setter does no range
		/// check.
		/// </summary>
		public int GroupResourceDepth {
			get {
				return _groupResourceDepth;
			}
			set {
				if (object.Equals(_groupResourceDepth, value)) {
					return;
				}

				_groupResourceDepth = value;
				NotifyOfPropertyChange(nameof(GroupResourceDepth));
			}
		}

		public bool ShowParentAndHeadingItems {
			get {
				return _showParentAndHeadingItems;
			}
			set {
				if (object.Equals(_showParentAndHeadingItems, value)) {
					return;
				}

				_showParentAndHeadingItems = value;
				NotifyOfPropertyChange(nameof(ShowParentAndHeadingItems));
			}
		}
	}
}
