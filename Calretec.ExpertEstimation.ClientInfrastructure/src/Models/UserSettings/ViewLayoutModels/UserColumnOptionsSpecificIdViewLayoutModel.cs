/*
 * Records, for one Id, the selected user column id, which is null when none is stored.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
	public class UserColumnOptionsSpecificIdViewLayoutModel : IViewLayoutModel, IAmASpecificIdViewLayoutModel
	{
		public Guid ViewId { get; set; }

		public string VersionNumber { get; set; }

		public Guid Id { get; set; }

		public Guid? SelectedUserColumnId { get; set; }
	}
}
