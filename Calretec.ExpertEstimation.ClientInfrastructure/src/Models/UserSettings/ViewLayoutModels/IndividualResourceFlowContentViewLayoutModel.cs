/*
 * Keeps individual resource flow content layouts. The outer model owns a LayoutStore of
 * id-specific layouts, and each per-id model holds an Id, a grid layout string and an optional
 * grid font size.
 */
using PropertyChanged;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
    public class IndividualResourceFlowContentSpecificIdViewLayoutModel : IViewLayoutModel, IHaveGridViewLayoutModel, IAmASpecificIdViewLayoutModel
    {
        public Guid ViewId { get; set; }
        public String VersionNumber { get; set; }
        public String GridLayout { get; set; }
        public double? GridFontSize { get; set; }
        public Guid Id { get; set; }
    }

    public class IndividualResourceFlowContentViewLayoutModel : IViewLayoutModel, IHaveIdSpecificViewLayoutModels
    {
        public IndividualResourceFlowContentViewLayoutModel()
        {
            // Set in the constructor so a new model's store is never null.
            this.IdSpecificViewLayoutModels = new LayoutStore();
        }

        public Guid ViewId { get; set; }
        public String VersionNumber { get; set; }
        public LayoutStore IdSpecificViewLayoutModels { get; set; }
    }
}
