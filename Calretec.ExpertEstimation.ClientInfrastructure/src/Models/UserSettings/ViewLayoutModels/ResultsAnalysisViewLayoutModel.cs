/*
 * Holds a LayoutStore that, unlike similar models, is not created here and stays null until
 * assigned.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
    public class ResultsAnalysisViewLayoutModel : IViewLayoutModel, IHaveIdSpecificViewLayoutModels
    {
        public Guid ViewId { get; set; }

        public string VersionNumber { get; set; }

        public LayoutStore IdSpecificViewLayoutModels { get; set; }
    }
}
