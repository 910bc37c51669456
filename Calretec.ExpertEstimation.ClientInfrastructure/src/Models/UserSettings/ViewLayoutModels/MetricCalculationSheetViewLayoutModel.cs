/*
 * Saves the metric calculation sheet's grid layout, its optional font size and a nullable
 * highlight colour. Unlike the cost schedule base, null here stands for no stored highlight.
 */
using PropertyChanged;
using System;
using System.Windows.Media;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
    public class MetricCalculationSheetViewLayoutModel : IViewLayoutModel, IHaveGridViewLayoutModel
    {
        public Guid ViewId { get; set; }
        public String VersionNumber { get; set; }
        public String GridLayout { get; set; }
        public double? GridFontSize { get; set; }
        public Color? Highlight { get; set; }
    }
}
