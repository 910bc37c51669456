/*
 * Pairs a SearchArea value with a flag marking whether that area is disabled.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
	public class SelectedSearchAreaModel
	{
		public bool IsDisabled { get; set; }

		public SearchArea SearchArea { get; set; }
	}
}
