/*
 * Keeps, for one Id, a grid layout, the ids of selected resources and two display flags that start
 * false.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
	public class ResourceFlowOptionsSpecificIdViewLayoutModel : IViewLayoutModel, IAmASpecificIdViewLayoutModel, IHaveGridViewLayoutModel
	{
		public Guid ViewId { get; set; }

		public string VersionNumber { get; set; }

		public Guid Id { get; set; }

		/// <summary>
		/// Starts as an empty array, so a new instance has no selections rather than null.
		/// </summary>
		public Guid[] SelectedResourceIds { get; set; } = new Guid[0];

		public string GridLayout { get; set; }

		public double? GridFontSize { get; set; }

		public bool ShowIndividualResources { get; set; }

		public bool ShowPeriodValues { get; set; }
	}
}
