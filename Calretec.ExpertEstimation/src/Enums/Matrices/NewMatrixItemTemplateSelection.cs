/*
 * Three template choices, numbered 0, 1 and 2 in declaration order.
 */
namespace Calretec.ExpertEstimation.Enums.Matrices
{
	public enum NewMatrixItemTemplateSelection
	{
		NewTemplate,
		NewTemplatePerMatrixItem,
		ExistingTemplate
	}
}
