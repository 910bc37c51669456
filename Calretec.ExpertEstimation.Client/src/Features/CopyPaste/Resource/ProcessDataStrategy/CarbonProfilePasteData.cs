using System;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.CarbonProfiles;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.Common.PasteDataProcessors;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Shell.Contracts;
using Calretec.ExpertEstimation.WebServices.Project;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.Resource.ProcessDataStrategy
{
	/// <summary>
	///  Processes the carbon profiles of a resource paste.
	/// </summary>
	public class CarbonProfilePasteData : CarbonProfilePasteDataBase, IProcessResourcePasteData
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="CarbonProfilePasteData" /> class.
		/// </summary>
    
		public CarbonProfilePasteData(ICarbonProfilePasteDataProcessor carbonProfilesPasteDataProcessorProcessor)
			: base(carbonProfilesPasteDataProcessorProcessor)
		{
		}

		/// <summary>
		/// Order in which it is processed
		/// </summary>
		public int ProcessOrder
		{
			// With 50, this runs after processors that have lower orders, such as
			// CurrencyPasteData at 5.
			get { return 50; }
		}


		/// <summary>
		/// Creates the object.
		/// </summary>
		/// <param name="results">The results including successful and conflicted items.</param>
		/// <param name="model">The model being pasted.</param>
		/// <param name="decisions">The decisions.</param>
		public void Process(ResourceConflictResults results, ResourceScheduleClipboardModel model, ConflictResolutionDecisions decisions)
		{
			// Only model is checked here, because its details are read before the base processing
			// is called.
			if (model == null)
			{
				throw new ArgumentNullException("model");
			}

			// Only the schedule details of the model reach the base processing.
			ProcessCarbonProfiles(results, model.ResourceScheduleDetails, decisions);
		}
	}
}
