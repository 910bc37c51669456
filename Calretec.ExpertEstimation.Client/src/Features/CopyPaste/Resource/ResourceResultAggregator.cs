using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Shell.Contracts;
using Calretec.ExpertEstimation.WebServices.Project;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.Resource
{
	/// <summary>
	/// The pasting strategy.
	/// </summary>
	public class ResourceResultAggregator : IResourceResultAggregator
	{
		private readonly IEnumerable<IProcessResourcePasteData> _resourcePasteDataProcessors;

		/// <summary>
		/// Initializes a new instance of the <see cref="ResourceResultAggregator" /> class.
		/// </summary>
		/// <param name="resourcePasteDataProcessors">The dto creators.</param>
		public ResourceResultAggregator(
		  IEnumerable<IProcessResourcePasteData> resourcePasteDataProcessors)
		{
			_resourcePasteDataProcessors = resourcePasteDataProcessors;
		}

		/// <summary>
		/// Processes the specified model.
		/// </summary>
		/// <param name="model">The model including clipboard chosen.</param>
		/// <param name="decisions">The decisions.</param>
		/// <returns>
		/// The results of the paste.
		/// </returns>
		public ResourceConflictResults Process(ResourceScheduleClipboardModel model, ConflictResolutionDecisions decisions)
		{
			var results = new ResourceConflictResults();

			// Processors share one results object and run in ascending ProcessOrder, so
			// CurrencyPasteData (5) runs before CarbonProfilePasteData (50).
			_resourcePasteDataProcessors.OrderBy(i => i.ProcessOrder)
			  .ForEach(i => i.Process(results, model, decisions));

			// This is set after the loop, so no processor can read it during its run.
			results.IncludeCodeSetAllocations = decisions.DefaultCodeAllocationDecision ==
												CodeAllocationDecision.IncludeAllocations;

			return results;
		}
	}
}
