/*
 * Stores a pivot grid layout as a settable string.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings
{
    public interface IHAvePivotGridViewLayoutModel
    {
        string PivotGridLayout { get; set; }
    }
}
