/*
 * Gathers logs, either to send them by email asynchronously or to write them to a given output
 * path.
 */
using System.Threading.Tasks;

namespace Calretec.ProductSelector.UI.Infrastructure
{
	public interface IEmailHelper
	{
		Task EmailLogsAsync();

		void ExportLogs(string fullOutputPath);
	}
}
