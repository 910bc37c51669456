/*
 * Exposes a settable LayoutStore named for id-specific view layouts.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings
{
	public interface IHaveIdSpecificViewLayoutModels
	{
		LayoutStore IdSpecificViewLayoutModels { get; set; }
	}
}
