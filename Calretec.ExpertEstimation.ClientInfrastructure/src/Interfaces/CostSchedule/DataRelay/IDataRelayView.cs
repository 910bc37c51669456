/*
 * Exposes a source grid and a local grid, both zoomable grid controls, plus a call to re-sort the
 * source grid.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Controls;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.CostSchedule.DataRelay
{
	public interface IDataRelayView
	{
		ZoomableGridControl SourceItemsGrid { get; }

		ZoomableGridControl LocalItemsGrid { get; }

		void ResortSourceItemsGrid();
	}
}
