/*
 * Stores a grid layout string and a nullable font size.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings
{
    public interface IHaveGridViewLayoutModel
    {
        string GridLayout { get; set; }
        double? GridFontSize { get; set; }
    }
}
