/*
 * Exposes the one zoomable grid control of an implementing view.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Controls;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces
{
	public interface IHaveAGrid
	{
		ZoomableGridControl Grid { get; }
	}
}
