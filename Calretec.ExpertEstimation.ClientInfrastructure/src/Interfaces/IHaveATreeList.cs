namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces
{
	/// <summary>
	/// Indicates a view that has a tree list whose nodes can be expanded, collapsed and focused.
	/// </summary>
	public interface IHaveATreeList
	{
		/// <summary>
		/// When collapseAll is true descendants collapse as well, not only the root.
		/// </summary>
		void CollapseRootNode(bool collapseAll);
		void ExpandRootNode(bool expandAll);
		/// <summary>
		/// Expands the path to the node for the given model so it becomes visible.
		/// </summary>
		void ExpandNodeFor(object expandModel);
		void FocusNode(object model);
	}
}
