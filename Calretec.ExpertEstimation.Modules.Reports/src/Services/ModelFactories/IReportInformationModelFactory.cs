/*
 * Builds the report information model from project warning and error flags, the tender number and
 * display options. titleFormat defaults to the bare "{0}", and the params array adds further
 * format arguments.
 */
using Calretec.ExpertEstimation.Modules.Reports.Models;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories
{
    public interface IReportInformationModelFactory
    {
        ReportInfoModel BuildModel(bool hasProjectWarnings, bool hasProjectErrors, string projectTenderNumber, ReportDisplayOptionsModel reportOptionsModel, string titleFormat = "{0}", params string[] additionalTitleFormatParameters);
    }
}
