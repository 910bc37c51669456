/*
 * Pairs a settable command with a handler taking DevExpress custom summary event arguments.
 */
using System.Windows.Input;
using DevExpress.Data;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces
{
	public interface IHaveCustomSummary
	{
		ICommand CustomSummaryCommand { get; set; }

		void CustomSummary(CustomSummaryEventArgs e);
	}
}
