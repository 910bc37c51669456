/*
 * Pairs a settable command with a handler receiving DevExpress grid unbound column data arguments.
 */
using System.Windows.Input;
using DevExpress.Xpf.Grid;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces
{
	public interface IHaveUnboundColumns
	{
		ICommand CustomUnboundColumnCommand { get; set; }
		
		void CustomUnboundColumnData(GridColumnDataEventArgs e);
	}
}
