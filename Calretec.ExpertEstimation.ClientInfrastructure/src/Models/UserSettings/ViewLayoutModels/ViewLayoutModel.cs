using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
	/// <summary>
	/// General layout that saves only the view id and the version.
	/// </summary>
	public class ViewLayoutModel : IViewLayoutModel
	{
		public ViewLayoutModel()
		{
			VersionNumber = typeof(ViewLayoutModel).Assembly.GetName().Version.ToString();
		}

		public Guid ViewId { get; set; }

		/// <summary>
		/// The version of Expert Estimation of the version of the <see cref="IViewLayoutModel"/>
		/// </summary>
		public string VersionNumber { get; set; }
	}
}
