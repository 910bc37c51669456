/*
 * Lets a host show a busy state with a message and then clear it again.
 */
namespace Calretec.ProductSelector.UI.Interfaces
{
	public interface IHostABusy
	{
		void SetBusy(string message);

		void SetNotBusy();
	}
}
