namespace Calretec.ExpertEstimation.Enums.Search
{
	/// <summary>
	///		Contains search result field enum for MatrixAttribute class
	/// </summary>
	public enum MatrixAttributeSearchResultField
	{
        /// <summary>
        ///		Find in Name field
        /// </summary>
        Name,

		/// <summary>
		///		Find in Description field
		/// </summary>
		Description
	}
}
