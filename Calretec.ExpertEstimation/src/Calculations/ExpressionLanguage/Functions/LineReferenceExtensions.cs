namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions
{
	/// <summary>
	/// Extension form of <see cref="LineReference.AnyContain"/>.
	/// </summary>
	public static class LineReferenceExtensions
	{
		public static bool AnyContain(this LineReference[] references, int number)
		{
			return LineReference.AnyContain(references, number);
		}
	}
}
