/*
 * Stores, for one Id, a grid layout, an optional font size and whether excluded subcontractors are
 * shown, which starts false.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
	public class SubcontractorComparisonAnalysisSpecificIdViewLayoutModel : IViewLayoutModel, IHaveGridViewLayoutModel, IAmASpecificIdViewLayoutModel
	{
		public Guid ViewId { get; set; }

		public string VersionNumber { get; set; }

		public string GridLayout { get; set; }

		public double? GridFontSize { get; set; }

		public Guid Id { get; set; }

		public bool ShowExcludedSubcontractors { get; set; }
	}
}
