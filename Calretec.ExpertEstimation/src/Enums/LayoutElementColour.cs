namespace Calretec.ExpertEstimation.Enums
{
	/// <summary>
	/// Colours that can be assigned to layout elements, grouped as layout backgrounds, typography
	/// states and formula highlighting.
	/// </summary>
	public enum LayoutElementColour
	{
		/// <summary>
		/// Layout Alert colour
		/// </summary>
		LayoutAlert,
		/// <summary>
		/// Layout Notice colour
		/// </summary>
		LayoutNotice,
		/// <summary>
		/// Default Typography colour
		/// </summary>
		TypographyDefault,
		/// <summary>
		/// Alert Typography colour
		/// </summary>
		TypographyAlert,
		/// <summary>
		/// Notice Typography colour
		/// </summary>
		TypographyNotice,
		/// <summary>
		/// Check Typography colour
		/// </summary>
		TypographyCheck,
		/// <summary>
		/// Finished Typography colour
		/// </summary>
		TypographyFinished,
		/// <summary>
		/// Unfinished Typography colour
		/// </summary>
		TypographyUnfinished,
		/// <summary>
		/// Formula Hightlight colour
		/// </summary>
		FormulaHighlight
	}
}
