/*
 * Adds a settable label to the grid layout string and font size.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings
{
    public interface ILabelledGridViewLayoutModel : IHaveGridViewLayoutModel
    {
        string Label { get; set; }
    }
}
