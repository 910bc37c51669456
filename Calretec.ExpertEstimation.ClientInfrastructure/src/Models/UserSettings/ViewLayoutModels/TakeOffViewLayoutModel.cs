/*
 * Adds a WPF Color highlight to the usual grid layout and font size; because Color is a struct,
 * Highlight is never null.
 */
using System;
using System.Windows.Media;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
	public class TakeOffViewLayoutModel : IViewLayoutModel, IHaveGridViewLayoutModel
	{
		public Guid ViewId { get; set; }

		public string VersionNumber { get; set; }

		public string GridLayout { get; set; }

		public double? GridFontSize { get; set; }

		public Color Highlight { get; set; }
	}
}
