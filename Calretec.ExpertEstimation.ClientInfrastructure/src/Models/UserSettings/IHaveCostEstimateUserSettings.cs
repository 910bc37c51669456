/*
 * Holds two settable cost estimate settings: an item-details state flag and a highlight Color.
 */
using System.Windows.Media;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings
{
    public interface IHaveCostEstimateUserSettings
    {
        bool ShowItemDetailsState { get; set; }
        Color Highlight { get; set; }
    }
}
