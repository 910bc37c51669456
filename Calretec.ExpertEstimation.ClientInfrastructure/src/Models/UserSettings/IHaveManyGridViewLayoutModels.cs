/*
 * Holds several grid layouts as a settable array of LabelledGridViewLayoutModel entries.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings
{
    public interface IHaveManyGridViewLayoutModels
    {
        LabelledGridViewLayoutModel[] LabelledGridViewLayoutModels { get; set; }
    }
}
