/*
 * Carries an Id next to ViewId and VersionNumber, with no further layout settings.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
	public class UserColumnAnalysisSpecificIdViewLayoutModel : IViewLayoutModel, IAmASpecificIdViewLayoutModel
	{
		public Guid ViewId { get; set; }

		public string VersionNumber { get; set; }

		public Guid Id { get; set; }
	}
}
