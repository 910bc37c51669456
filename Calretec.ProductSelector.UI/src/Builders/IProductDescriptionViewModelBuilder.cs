/*
 * Contract for producing the product list view model, where showErrorDialog controls whether a
 * failure also opens an error window.
 */
using Calretec.ProductSelector.UI.ViewModels;
using System.Threading.Tasks;

namespace Calretec.ProductSelector.UI.Builders
{
	public interface IProductDescriptionViewModelBuilder
	{
		Task<ProductDescriptionDataViewModel> BuildAsync(bool showErrorDialog);
	}
}
