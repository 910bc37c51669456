/*
 * View model for the options of the code set item summary report. SetData turns the code sets in a
 * report DTO into CodeSetSummaryModel entries and stores the DTO's Id as the selected item.
 * SelectedCodeSetName looks that id up in CodeSets. Summary then builds readable lines from the
 * selected name and the display flags, and appends the base class lines at the end. The CodeSets
 * setter also raises a change for SelectedCodeSetName, because that name is derived from the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Storage;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.CodeSetValues;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.CodeSetItemSummary;
using Calretec.ExpertEstimation.Modules.Reports.Properties;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.CodeSetItemSummary;

public class CodeSetItemSummaryReportOptionsViewModel : ReportOptionsViewModel<CodeSetItemSummaryReportDisplayOptionsModel, CodeSetItemSummaryReportDto>
{
    #region Constructors

    public CodeSetItemSummaryReportOptionsViewModel(
        IClientEventBroker clientEventBroker,
        IUserPreferenceStore userPreferenceStore, 
        ISecurityProvider securityProvider) : base(
        clientEventBroker,
        securityProvider, 
        userPreferenceStore)
    {
    }
    #endregion

    #region Public Properties
    private CodeSetSummaryModel[] codeSets;
    public CodeSetSummaryModel[] CodeSets
    {
        get => codeSets;
        set
        {
            // Equals on two arrays compares references, so any newly built array passes this check
            // and raises notifications, even if its contents match the old one.
            if (Equals(codeSets, value)) return;
            codeSets = value;
            // SelectedCodeSetName has no backing field, so the view only re-reads it when told
            // that the list it depends on has changed.
            NotifyOfPropertyChange(nameof(SelectedCodeSetName));
            NotifyOfPropertyChange(nameof(CodeSets));
        }
    }

    /// <summary>
    /// This is an iterator, so the lines are rebuilt from the current options each time the summary
    /// is enumerated.
    /// </summary>
    public override IEnumerable<string> Summary
    {
        get
        {
            if (string.IsNullOrWhiteSpace(SelectedCodeSetName))
            {
                // An empty name here can also mean the selected id matches none of the loaded code
                // sets. In that case a non-empty list still gives "No Code Set selected".
                yield return CodeSets != null && CodeSets.Any()
                             ? "No Code Set selected"
                             : "There are no Code Sets available";
            }
            else
            {
                yield return $"{SelectedCodeSetName} selected";
            }
            if (ReportOptionsModel.ShowEstimateLines)
            {
                yield return "Display Schedule Estimate lines";
            }
            // The depth line only appears when estimate lines are shown; with
            // ExplodeGroupResources true and ShowEstimateLines false, no explode line is produced.
            if (ReportOptionsModel.ExplodeGroupResources && ReportOptionsModel.ShowEstimateLines)
            {
                yield return $"Explode group resources {ReportOptionsModel.GroupResourceDepth} deep";
            }
            if (ReportOptionsModel.SubstituteLineResourceDescription)
            {
                yield return "Use Resource Description when Cost Estimate Line Description is blank";
            }

            // Lines from the shared base options always come after the report-specific ones.
            foreach (var summaryPart in base.Summary)
            {
                yield return summaryPart;
            }
        }
    }
    public string SelectedCodeSetName => GetCodeSetName();
    #endregion

    #region Public Methods
    public override void SetData(CodeSetItemSummaryReportDto dto)
    {
        // Unlike the resource options, this returns early when there are no code sets.
        if (dto.CodeSets.IsNullOrEmpty())
        {
            Refresh();
            return;
        }
        // Each call builds a new array, so the CodeSets setter always sees a different reference
        // and notifies.
        CodeSets = dto.CodeSets.Select(cs => new CodeSetSummaryModel
        {
            Id = cs.CodeSetId,
            Name = cs.CodeSetName
        }).ToArray();
        // The DTO's own Id is treated as the selected code set id, which GetCodeSetName later
        // matches against CodeSets.
        ReportOptionsModel.SelectedItemId = dto.Id;
        // Refresh runs before the ReportOptionsLoadedFromView check, so the view is updated even
        // when migration is skipped.
        Refresh();

        if (!ReportOptionsLoadedFromView) return;

        // If navigated to this report from another report, perform initial setup for new report
        var localOptions = _userPreferenceStore.GetOrCreate<CodeSetItemSummaryReportDisplayOptionsModel>(false);
        // Stored preferences for this report type are handed to the base class's migration step
        // only when the options were loaded from the view.
        MigrateGeneralReportOptions(localOptions);
    }

    /// <summary>
    /// Returns an empty string for a null or empty selected id, a null CodeSets, or an id not in
    /// the list. Otherwise it returns the name of the first matching code set.
    /// </summary>
    public string GetCodeSetName()
    {
        if (ReportOptionsModel.SelectedItemId is null || ReportOptionsModel.SelectedItemId == Guid.Empty)
        {
            return string.Empty;
        }

        var codeSet = CodeSets?
            .FirstOrDefault(codeSet => codeSet.Id == (ReportOptionsModel.SelectedItemId ?? Guid.Empty));

        return codeSet?.Name ?? string.Empty;
    }
    #endregion
}
