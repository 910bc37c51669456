/*
 * Stores the graph's display period and three unit-display flags; no constructor sets them, so the
 * flags start false and the period starts at its enum default.
 */
using Calretec.ExpertEstimation.Enums;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
	public class SummarisedResourceFlowGraphOptionsViewLayoutModel : IViewLayoutModel
	{
		public Guid ViewId { get; set; }

		public string VersionNumber { get; set; }

		public CashFlowDisplayPeriod DisplayAsPeriod { get; set; }

		public bool ShowResourceUnits { get; set; }

		public bool ShowCumulativeUnits { get; set; }

		public bool ShowAverageUnits { get; set; }
	}
}
