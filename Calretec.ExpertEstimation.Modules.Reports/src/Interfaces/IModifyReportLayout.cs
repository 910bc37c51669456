/*
 * Pairs clearing and restoring of a report's heading and footer.
 */
namespace Calretec.ExpertEstimation.Modules.Reports.Interfaces
{
    public interface IModifyReportLayout
    {
        void ClearHeading();
        void ClearFooter();
        void RestoreHeading();
        void RestoreFooter();
    }
}
