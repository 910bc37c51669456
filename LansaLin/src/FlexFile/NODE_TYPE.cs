namespace LansaLin.FlexFile
{
	/// <summary>
	/// Internal Node structure of an SBT-File.
	/// </summary>
	internal enum NODE_TYPE
	{
		/// <summary>
		/// Branch Node, contains nodes or leafs
		/// </summary>
		BRANCH_NODE=0,
		/// <summary>
		/// Leaf Node, contains the real data and recordmatches
		/// </summary>
		LEAF_NODE=1,
	}//END ENUM NODE_TYPE
}
