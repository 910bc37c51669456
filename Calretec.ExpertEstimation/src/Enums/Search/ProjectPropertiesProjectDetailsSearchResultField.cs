/*
 * Five project detail fields numbered 0 to 4; three have Description attributes that give spaced
 * display text.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums.Search
{
	public enum ProjectPropertiesProjectDetailsSearchResultField
	{
		[Description("Project Name")]
		ProjectName,

		Client,

		Description,

		[Description("Tender Number")]
		TenderNumber,

		[Description("Project Reference Code")]
		ProjectReferenceCode
	}
}
