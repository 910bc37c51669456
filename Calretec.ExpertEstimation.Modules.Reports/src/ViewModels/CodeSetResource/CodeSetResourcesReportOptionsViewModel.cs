/*
 * View model for the options of the code set resources report. SetData loads the code sets from a
 * report DTO, records the DTO's Id as the selected code set, and may migrate stored options before
 * refreshing the view. GetCodeSetName resolves the selected id against the loaded list. Summary
 * turns the selected name and the five resource-type flags into readable lines, then appends the
 * base class lines. The report view model calls SetData after each fetch, and reads the flags when
 * preparing an export.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Storage;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.CodeSetResource;
using Calretec.ExpertEstimation.Modules.Reports.Properties;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.CodeSetResource;

public class CodeSetResourcesReportOptionsViewModel : ReportOptionsViewModel<CodeSetResourcesReportDisplayOptionsModel, CodeSetResourcesReportDto>
{
    #region Constructors

    public CodeSetResourcesReportOptionsViewModel(IClientEventBroker clientEventBroker, IUserPreferenceStore userPreferenceStore, ISecurityProvider securityProvider)
        : base(clientEventBroker, securityProvider, userPreferenceStore)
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
            // This is a reference comparison on arrays, so SetData's freshly built array always
            // counts as a change.
            if (Equals(codeSets, value)) return;
            codeSets = value;
            // Only CodeSets is notified here. Summary computes the name through GetCodeSetName on
            // every enumeration, so it needs no separate change event.
            NotifyOfPropertyChange(nameof(CodeSets));
        }
    }

    public override IEnumerable<string> Summary
    {
        get
        {
            // The name is resolved once per enumeration, so the branch test and the yielded text
            // use the same value.
            var selectedCodeSetName = GetCodeSetName();

            // An empty name covers no selection and also an id missing from the list. The second
            // case still says "No Code Set selected" when code sets exist.
            if (string.IsNullOrWhiteSpace(selectedCodeSetName))
            {
                yield return CodeSets != null && CodeSets.Any()
                             ? "No Code Set selected"
                             : "There are no Code Sets available";
            }
            else
            {
                yield return $"{selectedCodeSetName} selected";
            }

            // When all five flags are set, they collapse into one line. With only Labour and Plant
            // set, two lines are produced: "Display Labour Resources" and "Display Plant
            // Resources". With none set, no resource line appears.
            if (AllResourceTypesSelected)
            {
                yield return "Show all resource types";
            }
            else
            {
                if (ReportOptionsModel.ShowLabourResources)
                {
                    yield return "Display Labour Resources";
                }

                if (ReportOptionsModel.ShowMaterialResources)
                {
                    yield return "Display Material Resources";
                }

                if (ReportOptionsModel.ShowPlantResources)
                {
                    yield return "Display Plant Resources";
                }

                if (ReportOptionsModel.ShowSubcontractResources)
                {
                    yield return "Display Subcontract Resources";
                }

                if (ReportOptionsModel.ShowOtherResources)
                {
                    // The label for the other resource type comes from a shared client constant,
                    // not a literal. The same title is sent with CSV exports.
                    yield return $"Display {ClientConstants.PropertyDisplayTitles.OtherResourceTypeTitle} Resources";
                }
            }

            foreach (var summaryPart in base.Summary)
            {
                yield return summaryPart;
            }
        }
    }

    /// <summary>
    /// This is true only when all five resource-type flags are set; it drives the single "Show all
    /// resource types" summary line.
    /// </summary>
    public bool AllResourceTypesSelected => ReportOptionsModel.ShowLabourResources
                                            && ReportOptionsModel.ShowMaterialResources
                                            && ReportOptionsModel.ShowPlantResources
                                            && ReportOptionsModel.ShowSubcontractResources
                                            && ReportOptionsModel.ShowOtherResources;
    #endregion

    #region Public Methods
    /// <summary>
    /// Unlike the item summary options, migration here happens inside the non-empty branch and
    /// before Refresh.
    /// </summary>
    public override void SetData(CodeSetResourcesReportDto dto)
    {
        if (!dto.CodeSets.IsNullOrEmpty())
        {
            CodeSets = dto.CodeSets.Select(cs => new CodeSetSummaryModel
            {
                Id = cs.CodeSetId,
                Name = cs.CodeSetName
            }).ToArray();

            // The DTO's Id becomes the selected code set, so a report fetched for a given code set
            // reselects it.
            ReportOptionsModel.SelectedItemId = dto.Id;

            if (ReportOptionsLoadedFromView)
            {
                // If navigated to this report from another report, perform initial setup for new report
                var localOptions = _userPreferenceStore.GetOrCreate<CodeSetResourcesReportDisplayOptionsModel>(false);
                // Stored preferences for this report type are migrated only when the options were
                // loaded from the view.
                MigrateGeneralReportOptions(localOptions);
            }
            Refresh();
        }
        else
        {
            // With no code sets in the DTO, the existing CodeSets and SelectedItemId are kept and
            // only the view is refreshed.
            Refresh();
        }
    }

    /// <summary>
    /// Returns an empty string when no id is selected, when the id is Guid.Empty, when CodeSets is
    /// null, or when no entry matches. If several entries share the id, the first one wins.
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
