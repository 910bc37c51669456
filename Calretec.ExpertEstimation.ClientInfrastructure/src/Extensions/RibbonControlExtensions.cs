/*
 * Merges a child ribbon into a parent ribbon, first clearing the parent's earlier merges unless
 * this child is already merged.
 */
using DevExpress.Xpf.Ribbon;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Extensions
{
	public static class RibbonControlExtensions
	{
		public static void UnMergeAndMerge(this RibbonControl parentRibbon, RibbonControl childRibbon)
		{
			// Returning early avoids an unmerge and remerge when the child is already merged.
			if (parentRibbon.IsMergedChild(childRibbon))
			{
				return;
			}

			parentRibbon.UnMerge();
			parentRibbon.Merge(childRibbon);
		}
	}
}
