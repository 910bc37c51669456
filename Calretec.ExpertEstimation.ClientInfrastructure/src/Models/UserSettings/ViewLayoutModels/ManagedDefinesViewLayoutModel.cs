/*
 * Abstract base for managed defines layouts. It holds the view id, the version number, the grid
 * layout text and an optional grid font size that its subclasses inherit.
 */
using PropertyChanged;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
    public abstract class ManagedDefinesViewLayoutModel : IViewLayoutModel, IHaveGridViewLayoutModel
    {
        public Guid ViewId { get; set; }
        public String VersionNumber { get; set; }
        public String GridLayout { get; set; }
        public double? GridFontSize { get; set; }
    }
}
