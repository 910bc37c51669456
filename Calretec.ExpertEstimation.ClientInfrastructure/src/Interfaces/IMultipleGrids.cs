/*
 * Exposes an array of zoomable grids, used by the layout manager's all-grids calls.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Controls;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces
{
	public interface IMultipleGrids
	{
		ZoomableGridControl[] Grids { get; }
	}
}
