/*
 * Single member Content, value 0, which is the default value.
 */
namespace Calretec.ExpertEstimation.Enums.Search
{
	public enum ProjectPropertiesTermsAndConditionsSearchResultField
	{
		Content
	}
}
