/*
 * Keeps project save points analysis content layouts. The outer model owns a LayoutStore of
 * id-specific layouts, and the per-id model pairs an Id with a grid layout string and an optional
 * grid font size.
 */
using PropertyChanged;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
    public class ProjectSavePointsAnalysisContentSpecificIdViewLayoutModel : IViewLayoutModel, IAmASpecificIdViewLayoutModel, IHaveGridViewLayoutModel
    {
        public Guid ViewId { get; set; }
        public String VersionNumber { get; set; }
        public Guid Id { get; set; }
        public String GridLayout { get; set; }
        public double? GridFontSize { get; set; }
    }

    public class ProjectSavePointsAnalysisContentViewLayoutModel : IViewLayoutModel, IHaveIdSpecificViewLayoutModels
    {
        public ProjectSavePointsAnalysisContentViewLayoutModel()
        {
            // Created in the constructor so the store is never null on a freshly built model.
            this.IdSpecificViewLayoutModels = new LayoutStore();
        }

        public Guid ViewId { get; set; }
        public String VersionNumber { get; set; }
        public LayoutStore IdSpecificViewLayoutModels { get; set; }
    }
}
