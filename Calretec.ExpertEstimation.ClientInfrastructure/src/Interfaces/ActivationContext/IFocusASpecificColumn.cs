namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ActivationContext
{
	/// <summary>
	/// Indicates a specific Activation Context that when handled should focus the user's cursor, for example an edit box, on a given general item specific to the target item in the view, but in this case a named column. 
	/// </summary>
	public interface IFocusASpecificColumn : IActivationContext
	{
		/// <summary>
		/// Name of the grid column to focus in the target view.
		/// </summary>
		string ColumnName { get; }
	}
}
