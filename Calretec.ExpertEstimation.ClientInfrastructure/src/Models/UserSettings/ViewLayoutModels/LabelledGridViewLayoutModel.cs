/*
 * Pairs a label with a grid layout string and an optional font size, so one view can save several
 * grids side by side.
 */
using PropertyChanged;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
    public class LabelledGridViewLayoutModel : ILabelledGridViewLayoutModel, IHaveGridViewLayoutModel
    {


        public String Label { get; set; }
        public String GridLayout { get; set; }
        public double? GridFontSize { get; set; }
    }
}
