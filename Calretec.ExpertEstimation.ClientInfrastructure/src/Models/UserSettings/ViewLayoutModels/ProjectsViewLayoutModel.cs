/*
 * Persists the grid layout string and nullable font size of a view alongside its ViewId and
 * VersionNumber.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
    public class ProjectsViewLayoutModel : IViewLayoutModel, IHaveGridViewLayoutModel
    {
        public Guid ViewId { get; set; }

        public string VersionNumber { get; set; }

        public string GridLayout { get; set; }

        public double? GridFontSize { get; set; }
    }
}
