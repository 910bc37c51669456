/*
 * Holds the workflow read-only options for cost estimates.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate
{
	[ProtoContract( Surrogate = typeof( WorkflowOptionsSurrogate ) )]
	public class WorkflowOptions
		: IGetPersisted
	{
		public bool CheckCostEstimatesAreReadOnly { get; set; }

		public bool FinishedCostEstimtaesAreReadOnly { get; set; }

		public WorkflowOptions()
		{
			// Both options default to true when a new instance is created. The JSON constructor
			// instead takes both values exactly as stored.
			CheckCostEstimatesAreReadOnly = true;
			FinishedCostEstimtaesAreReadOnly = true;
		}

		[JsonConstructor]
		public WorkflowOptions( bool checkCostEstimatesAreReadOnly, bool finishedCostEstimtaesAreReadOnly )
		{
			CheckCostEstimatesAreReadOnly = checkCostEstimatesAreReadOnly;
			FinishedCostEstimtaesAreReadOnly = finishedCostEstimtaesAreReadOnly;
		}
	}
}
