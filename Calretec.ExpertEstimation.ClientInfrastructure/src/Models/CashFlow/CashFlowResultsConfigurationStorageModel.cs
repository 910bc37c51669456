/*
 * A sealed grid view configuration storage model for cash-flow results that adds no members to its
 * base.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.CashFlow;

public sealed class CashFlowResultsConfigurationStorageModel : GridViewConfigurationStorageModel
{
	public CashFlowResultsConfigurationStorageModel()
	{
	}
}
