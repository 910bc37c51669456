/*
 * Gives its holder a DevExpress IReport as a report model that can be read and replaced.
 */
using DevExpress.XtraReports;

namespace Calretec.ExpertEstimation.Modules.Reports.Interfaces
{
    public interface IHaveAReportModel
    {
        IReport ReportModel
        {
            get; 
            set;
        }
    }
}
