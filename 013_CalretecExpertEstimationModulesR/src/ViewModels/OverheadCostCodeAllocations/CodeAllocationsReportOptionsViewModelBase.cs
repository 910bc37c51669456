using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Storage;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Dtos.Reports.CodeAllocations;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.CodeAllocations;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.OverheadCostCodeAllocations;

/// <summary>
/// Options shared by the code allocation reports: the code sets of the project (the "CodeSet"
/// list of the options view) and the one selected, kept in the options model.
/// </summary>
public abstract class CodeAllocationsReportOptionsViewModelBase<TOptionsModel, TReportDto>
    : ReportOptionsViewModel<TOptionsModel, TReportDto>
    where TOptionsModel : CodeAllocationsReportOptionsBase, new()
    where TReportDto : CodeAllocationsReportDtoBase
{
    private CodeSetSummaryForReportDto[] _codeSet = Array.Empty<CodeSetSummaryForReportDto>();

    protected CodeAllocationsReportOptionsViewModelBase(IClientEventBroker clientEventBroker,
        ISecurityProvider securityProvider, IUserPreferenceStore userPreferenceStore)
        : base(clientEventBroker, securityProvider, userPreferenceStore)
    {
    }

    /// <summary>
    /// The project's code sets, offered for selection.
    /// </summary>
    public CodeSetSummaryForReportDto[] CodeSet
    {
        get => _codeSet;
        private set
        {
            _codeSet = value ?? Array.Empty<CodeSetSummaryForReportDto>();
            NotifyOfPropertyChange(nameof(CodeSet));
            NotifyOfPropertyChange(nameof(SelectedCodeSet));
        }
    }

    public CodeSetSummaryForReportDto SelectedCodeSet
    {
        get => _codeSet.FirstOrDefault(c => c.CodeSetId == ReportOptionsModel.SelectedCodeSetId);
        set
        {
            if (Equals(ReportOptionsModel.SelectedCodeSetId, value?.CodeSetId)) return;
            ReportOptionsModel.SelectedCodeSetId = value?.CodeSetId;
            NotifyOfPropertyChange(nameof(SelectedCodeSet));
        }
    }

    public override IEnumerable<string> Summary
    {
        get
        {
            yield return "Code set: " + (GetCodeSetName() ?? "None");
            foreach (var line in base.Summary)
            {
                yield return line;
            }
        }
    }

    /// <summary>
    /// The name of the selected code set; null when none is selected or it no longer exists.
    /// </summary>
    public string GetCodeSetName() => SelectedCodeSet?.CodeSetName;

    /// <summary>
    /// Takes the code sets from the server's answer. When the selected code set is not among them,
    /// the one the server reported on (or else the first) becomes selected.
    /// </summary>
    public override void SetData(TReportDto dto)
    {
        CodeSet = dto.CodeSets;
        if (SelectedCodeSet == null && !_codeSet.IsNullOrEmpty())
        {
            SelectedCodeSet = _codeSet.FirstOrDefault(c => c.CodeSetId == dto.CodeSetId) ?? _codeSet[0];
        }
        base.SetData(dto);
    }
}
