/*
 * Options for the project notes report with no settings of their own; the constructor only
 * switches off the inherited ShowZeroValueReplacementOptions flag.
 */
using Caliburn.Micro;


namespace Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.ProjectNotes
{
    /// <summary>
    /// Project Notes report option view model.
    /// </summary>
    public class ProjectNotesReportDisplayOptionsModel : ReportDisplayOptionsModel
    {
        #region Construction and Destruction

        public ProjectNotesReportDisplayOptionsModel()
        {
            this.ShowZeroValueReplacementOptions = false;
        }
        #endregion
    }
}
