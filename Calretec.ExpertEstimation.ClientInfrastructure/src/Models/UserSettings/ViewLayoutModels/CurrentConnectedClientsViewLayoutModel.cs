/*
 * Records the grid layout string and the nullable grid font size saved for the current connected
 * clients view, together with its view id and version number.
 */
using PropertyChanged;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
    public class CurrentConnectedClientsViewLayoutModel : IViewLayoutModel, IHaveGridViewLayoutModel
    {
        public Guid ViewId { get; set; }
        public String VersionNumber { get; set; }
        public String GridLayout { get; set; }
        public double? GridFontSize { get; set; }
    }
}
