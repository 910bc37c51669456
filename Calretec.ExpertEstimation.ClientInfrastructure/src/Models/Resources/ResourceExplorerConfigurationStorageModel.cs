/*
 * Adds the resource explorer's unit rate, unit total and factors selections to stored grid
 * settings.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;

public sealed class ResourceExplorerConfigurationStorageModel : GridViewConfigurationStorageModel
{
	public string[] UnitRateSelection { get; set; }
	public string[] UnitTotalSelection { get; set; }
	public string[] FactorsSelection { get; set; }
}
