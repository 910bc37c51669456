/*
 * Holds the description text and the formula produced by the description parsers; both are set
 * once, in the constructor.
 */
namespace Calretec.ExpertEstimation.ImportExport.Model.CatsImportModel.Parsers
{
	public class DescriptionParserResult
	{
		public string Description { get; private set; }

		public string Formula { get; private set; }

		public DescriptionParserResult(string description, string formula)
		{
			this.Description = description;
			this.Formula = formula;
		}
	}
}
