/*
 * Keeps the options for the code set report: the available code sets, the chosen code set, and the
 * unit and carbon factor selection groups. SetData fills all of these from a report DTO. Each
 * group's DirtyChanged event copies the selected names back into ReportOptionsModel and marks the
 * options dirty. Summary then reads the same state to build the summary lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models;
using Calretec.ExpertEstimation.ClientInfrastructure.Storage;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.CodeSetValues;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.CodeSetValues
{
	public class CodeSetReportOptionsViewModel : ReportOptionsViewModel<CodeSetReportDisplayOptionsModel, CodeSetReportDto>
	{
		/// <summary>
		/// Replaced as a whole by SetData rather than edited in place, so the setter's reference
		/// check sees every reload as a change.
		/// </summary>
		private CodeSetModel[] _codeSets;

		public GroupItemSelectionModel UnitsToDisplay { get; } = new GroupItemSelectionModel();

		public GroupItemSelectionModel FactorsToDisplay { get; } = new GroupItemSelectionModel();

		public CodeSetReportOptionsViewModel(IClientEventBroker clientEventBroker,
			IUserPreferenceStore userPreferenceStore,
			ISecurityProvider securityProvider)
			: base(clientEventBroker, securityProvider, userPreferenceStore)
		{
			UnitsToDisplay.DirtyChanged += UnitsToDisplayDirtyChanged;
			FactorsToDisplay.DirtyChanged += FactorsToDisplayDirtyChanged;
		}

		public CodeSetModel[] CodeSets
		{
			get { return _codeSets; }
			set
			{
				if (ReferenceEquals(_codeSets, value)) { return; }
				_codeSets = value;
				NotifyOfPropertyChange();
			}
		}

		/// <summary>
		/// Yields its lines in a fixed order: code set status, units, carbon factors, then the base
		/// class's lines.
		/// </summary>
		public override IEnumerable<string> Summary
		{
			get
			{
				// A selected id with no matching entry in a non-empty list falls through to "No
				// Code Set selected", the same as having no selection.
				if (!String.IsNullOrWhiteSpace(GetCodeSetName()))
				{
					yield return $"Display {ClientConstants.PropertyDisplayTitles.OtherResourceTypeTitle} Resources";
				}
				else if (CodeSets == null || !CodeSets.Any())
				{
					yield return "There are no Code Sets available";
				}
				else
				{
					yield return "No Code Set selected";
				}
				if (UnitsToDisplay != null && UnitsToDisplay.Items.Any())
				{
					// For example, 3 of 5 units ticked gives "3/5 units selected"; a group with no
					// items adds no line.
					yield return $"{UnitsToDisplay.Items.Count(u => u.IsSelected)}/{UnitsToDisplay.Items.Count} units selected";
				}
				if (FactorsToDisplay != null && FactorsToDisplay.Items.Any())
				{
					yield return $"{FactorsToDisplay.Items.Count(u => u.IsSelected)}/{FactorsToDisplay.Items.Count} Carbon Factors selected";
				}

				foreach (var item in base.Summary)
				{
					yield return item;
				}
			}
		}

		public override void SetData(CodeSetReportDto dto)
		{
			// When the IsNullOrEmpty check holds, only a refresh happens, and the previous code
			// sets, selection and item groups stay as they were.
			if (dto.CodeSets.IsNullOrEmpty())
			{
				this.Refresh();
				return;
			}

			CodeSets = dto.CodeSets.Select(cs => new CodeSetModel { Id = cs.CodeSetId, Name = cs.CodeSetName }).ToArray();
			// The selected id becomes the DTO's own Id, which replaces any earlier choice. It is
			// set before the closing Refresh so that Summary can resolve the code set name.
			ReportOptionsModel.SelectedItemId = dto.Id;

			if (ReportOptionsLoadedFromView)
			{
				var preferences = _userPreferenceStore.GetOrCreate<CodeSetReportDisplayOptionsModel>(false);
				MigrateGeneralReportOptions(preferences);
			}

			LoadLookupData(dto, ReportOptionsLoaded);
			this.Refresh();
		}

		/// <summary>
		/// A group is only reloaded when the DTO carries items for it, so a DTO without units or
		/// factors leaves the earlier items in place.
		/// </summary>
		private void LoadLookupData(CodeSetReportDto dto, bool usingReportConfiguration)
		{
			if (dto.Units?.Count > 0)
			{
				var items = dto.Units.Select(unit => GroupItemSelectionModel.CreateSelectionModel(usingReportConfiguration, unit, ReportOptionsModel.SelectedUnits)).ToArray();
				UnitsToDisplay.Load(items);
			}
			if (dto.CarbonFactors?.Length > 0)
			{
				// Factors are matched by name, not Id. Without a report configuration, or with no
				// saved SelectedFactors, each factor starts unselected.
				var items = dto.CarbonFactors.Select(factor => new ItemSelectionModel
				{
					Id = factor.Id,
					Name = factor.Name,
					IsSelected = usingReportConfiguration && ReportOptionsModel.SelectedFactors?.Contains(factor.Name) == true
				}).ToArray();
				FactorsToDisplay.Load(items);
			}
		}

		private void UnitsToDisplayDirtyChanged(object sender, EventArgs e)
		{
			// Names are stored rather than ids, which is what LoadLookupData matches against when
			// the options are loaded again.
			ReportOptionsModel.SelectedUnits = UnitsToDisplay.SelectedItemNames.ToArray();
			SetDirty();
		}

		private void FactorsToDisplayDirtyChanged(object sender, EventArgs e)
		{
			ReportOptionsModel.SelectedFactors = FactorsToDisplay.SelectedItemNames.ToArray();
			SetDirty();
		}

		public string GetCodeSetName()
		{
			// Returns an empty string for no selection, Guid.Empty, or an id that is not in
			// CodeSets.
			var codeSetId = ReportOptionsModel.SelectedItemId;

			if (codeSetId == null || codeSetId == Guid.Empty)
			{
				return String.Empty;
			}

			var newDirectory = CodeSets?.FirstOrDefault(codeSet => codeSet.Id == codeSetId)?.Name;
			return newDirectory ?? String.Empty;
		}
	}
}
