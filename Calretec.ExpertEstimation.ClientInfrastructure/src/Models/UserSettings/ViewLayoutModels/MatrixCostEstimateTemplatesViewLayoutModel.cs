/*
 * Records the grid layout text and the optional font size of the matrix cost estimate templates
 * view, together with its view id and version number.
 */
using PropertyChanged;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
    public class MatrixCostEstimateTemplatesViewLayoutModel : IViewLayoutModel, IHaveGridViewLayoutModel
    {
        public Guid ViewId { get; set; }
        public String VersionNumber { get; set; }
        public String GridLayout { get; set; }
        public double? GridFontSize { get; set; }
    }
}
