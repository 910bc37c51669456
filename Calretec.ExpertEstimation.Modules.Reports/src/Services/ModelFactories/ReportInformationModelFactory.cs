/*
 * Assembles the header and formatting information that reports share. The per-call arguments
 * supply the project flags, the tender number and the report options. User settings supply the
 * company name, header image, date format, zero-value replacement text and display roundings. The
 * current project provider supplies the project names, and the injected clock supplies the print
 * date.
 */
using ClientConstants = Calretec.ExpertEstimation.ClientInfrastructure.ClientConstants;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;

public class ReportInformationModelFactory : IReportInformationModelFactory
{
    /// <summary>
    /// Clock delegate, invoked once per BuildModel call to stamp the print date.
    /// </summary>
    private readonly Func<DateTimeOffset> _systemTime;
    private readonly ICurrentProjectInformationProvider _currentProjectInformationProvider;
    private readonly IUserSettingsProvider _userSettingsProvider;

    public ReportInformationModelFactory(
        Func<DateTimeOffset> systemTime,
        ICurrentProjectInformationProvider currentProjectInformationProvider,
        IUserSettingsProvider userSettingsProvider)
    {
        _systemTime = systemTime;
        _currentProjectInformationProvider = currentProjectInformationProvider;
        _userSettingsProvider = userSettingsProvider;
    }

    public ReportInfoModel BuildModel(
        bool hasProjectWarnings,
        bool hasProjectErrors,
        string projectTenderNumber,
        ReportDisplayOptionsModel reportOptionsModel,
        string titleFormat = "{0}",
        params string[] additionalTitleFormatParameters)
    {
        // ReportOptions and DisplayRoundings are both read from the same Options setting through
        // separate GetSetting calls.
        var reportDisplaySetting =
            _userSettingsProvider.GetSetting<OptionsModel>(m => m.Options).ReportOptions;

        var displayRoundings = _userSettingsProvider.GetSetting<OptionsModel>(m => m.Options).DisplayRoundings;

        // The report title always comes first among the format arguments. A titleFormat's first
        // placeholder therefore refers to the title, and later placeholders refer to the
        // additional parameters in order.
        var titleFormatParameters = new List<string>() { reportOptionsModel.ReportTitle };

        // A params array arrives empty when no extras are given, but a caller can still pass null
        // explicitly, and that case adds nothing.
        if (additionalTitleFormatParameters is not null)
        {
            titleFormatParameters.AddRange(additionalTitleFormatParameters);
        }

        // Which value categories get zero substitution is chosen per report, while the replacement
        // text itself is a user-wide setting. Rounding precision likewise comes from user
        // settings, not from the report options.
        var reportInfoModel = new ReportInfoModel
        {
            ReportName = titleFormat.FormatWith(titleFormatParameters.ToArray()),
            ProjectName = _currentProjectInformationProvider.ProjectName,
            ProjectNameForReporting = _currentProjectInformationProvider.ProjectNameForReporting,
            CompanyName = reportDisplaySetting.CompanyName,
            ReportNumber = reportOptionsModel.ReportNumber,
            ProjectTenderNumber = projectTenderNumber,
            PrintDate = _systemTime.Invoke(),
            HasProjectWarnings = hasProjectWarnings,
            HasProjectErrors = hasProjectErrors,
            HeaderImage = reportDisplaySetting.Image,
            RoundingQuantity = displayRoundings.ReportQuantity,
            RoundingRate = displayRoundings.ReportRate,
            RoundingTotal = displayRoundings.ReportTotal,
            RoundingPercentage = displayRoundings.ReportPercentage,
            DateFormat = reportDisplaySetting.DateFormat,
            UseAlternatingBackground = reportDisplaySetting.UseAlternatingLineBackground,
            ZeroValueReplacement = reportDisplaySetting.ZeroValueReplacement,
            SubstituteZeroQuantityValues = reportOptionsModel.ReplaceZeroValueQuantity,
            SubstituteZeroRateValues = reportOptionsModel.ReplaceZeroValueRate,
            SubstituteZeroTotalValues = reportOptionsModel.ReplaceZeroValueTotal,
            SubstituteZeroPercentageValues = reportOptionsModel.ReplaceZeroValuePercentage,
            ShowTenderNumber = reportOptionsModel.ShowTenderNumber,
            OtherResourceTypeTitle = ClientConstants.PropertyDisplayTitles.OtherResourceTypeTitle
        };

        return reportInfoModel;
    }
}
