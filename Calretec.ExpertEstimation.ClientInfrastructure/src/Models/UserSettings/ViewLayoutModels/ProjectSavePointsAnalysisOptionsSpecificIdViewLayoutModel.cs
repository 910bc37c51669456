/*
 * Stores per-id options for project save points analysis, chiefly the ids of the selected save
 * points.
 */
using PropertyChanged;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
    public class ProjectSavePointsAnalysisOptionsSpecificIdViewLayoutModel : IViewLayoutModel, IAmASpecificIdViewLayoutModel
    {
        public Guid ViewId { get; set; }
        public String VersionNumber { get; set; }
        public Guid Id { get; set; }
        /// <summary>
        /// Starts as an empty array rather than null, so a new entry has no save points selected.
        /// </summary>
        public Guid[] SelectedSavePointIds { get; set; } = new Guid[] { };
    }
}
