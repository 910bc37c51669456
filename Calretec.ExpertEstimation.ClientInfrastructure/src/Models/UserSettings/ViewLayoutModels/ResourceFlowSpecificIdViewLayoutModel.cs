/*
 * Holds one Id's display period alongside ViewId and VersionNumber; the constructor sets
 * DisplayPeriod to Months instead of leaving the enum default.
 */
using Calretec.ExpertEstimation.Enums;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
	public class ResourceFlowSpecificIdViewLayoutModel : IViewLayoutModel, IAmASpecificIdViewLayoutModel
	{
		public ResourceFlowSpecificIdViewLayoutModel()
		{
			DisplayPeriod = CashFlowDisplayPeriod.Months;
		}

		public Guid ViewId { get; set; }

		public string VersionNumber { get; set; }

		public Guid Id { get; set; }

		public CashFlowDisplayPeriod DisplayPeriod { get; set; }
	}
}
