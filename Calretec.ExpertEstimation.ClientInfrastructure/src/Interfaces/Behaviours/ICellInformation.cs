namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.Behaviours
{
	/// <summary>
	/// Provides a contract allowing the storing and access of useful supporting information for a cell such as editable and so forth. 
	/// </summary>
	public interface ICellInformation
	{
		/// <summary>
		/// Column field name of the cell.
		/// </summary>
		string FieldName { get; }
		/// <summary>
		/// Whole column is read-only; AllowEditing reports whether this cell may be edited.
		/// </summary>
		bool ColumnReadOnly { get; }
		bool AllowEditing { get; }
	}
}
