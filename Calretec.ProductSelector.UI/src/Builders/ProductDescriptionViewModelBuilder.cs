/*
 * Builds the product list view model from the licence server's reply for the stored licence key.
 * BuildAsync fetches the product descriptions and maps each product through
 * GetProductDescriptionViewModel. That method maps each component through
 * GetComponentDescriptionViewModel to attach the locally installed version and launch location. A
 * missing licence key throws before any request is made. Other failures during fetching or mapping
 * are logged, optionally shown in a dialog on the UI thread, and returned as an error view model
 * rather than thrown.
 */
using Caliburn.Micro;
using DevExpress.Mvvm;
using Calretec.ProductSelector.Core.Engine;
using Calretec.ProductSelector.Core.Infrastructure;
using Calretec.ProductSelector.Core.Services;
using Calretec.ProductSelector.UI.Infrastructure;
using Calretec.ProductSelector.UI.ViewModels;
using Calretec.ProductSelector.UI.Views;
using Serilog;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Calretec.ProductSelector.UI.Builders
{
	public sealed class ProductDescriptionViewModelBuilder : IProductDescriptionViewModelBuilder
	{
		private readonly IComponentLocator _componentLocator;

		private readonly IProductService _productService;

		private readonly IUserPreferenceStore _userPreferenceStore;

		private readonly IComponentUpgradeReleaseNotesService _componentUpgradeReleaseNotesService;

		private readonly IShortcutFactory _shortcutFactory;

		private readonly IUriExistsService _uriExistsService;

		private readonly IApplicationConfiguration _applicationConfiguration;

		private readonly DevExpress.Mvvm.IMessageBoxService _messageBoxService;

		public ProductDescriptionViewModelBuilder(
			IComponentLocator componentLocator,
			IProductService productService,
			IUserPreferenceStore userPreferenceStore,
			IComponentUpgradeReleaseNotesService componentUpgradeReleaseNotesService,
			IShortcutFactory shortcutFactory,
			IUriExistsService uriExistsService,
			IApplicationConfiguration applicationConfiguration,
			DevExpress.Mvvm.IMessageBoxService messageBoxService)
		{
			_componentLocator = componentLocator;
			_productService = productService;
			_userPreferenceStore = userPreferenceStore;
			_componentUpgradeReleaseNotesService = componentUpgradeReleaseNotesService;
			_shortcutFactory = shortcutFactory;
			_uriExistsService = uriExistsService;
			_messageBoxService = messageBoxService;
			_applicationConfiguration = applicationConfiguration;
		}

		public async Task<ProductDescriptionDataViewModel> BuildAsync(bool showErrorDialog)
		{
			// The key check sits outside the try, so a blank or whitespace key reaches the caller
			// as an exception instead of becoming an error result.
			string LicenceKey = _userPreferenceStore.GetLicenceModel().LicenceKey;
			if (string.IsNullOrWhiteSpace(LicenceKey))
			{
				throw new InvalidOperationException("Licence key must be stored in order to use the Product Selector.");
			}

			try
			{
				// ConfigureAwait(false) lets the rest run off the UI thread, which is why every
				// dialog below goes through Execute.OnUIThread.
				var productDescriptionResponse = await _productService.GetProductsAsync(_applicationConfiguration.ExtranetWebApiUrl, LicenceKey).ConfigureAwait(continueOnCapturedContext: false);
				// A null reply is thrown inside the try, so the catch below turns it into an error
				// result carrying this message.
				if (productDescriptionResponse == null)
				{
					Log.Error($"[{"ProductDescriptionViewModelBuilder"}][BuildAsync] Unable to communicate with Calretec server.");
					throw new InvalidOperationException("Unable to communicate with Calretec server.");
				}

				// ToArray runs the mapping now, inside the try, so exceptions from component
				// lookup are caught and reported here as well.
				ProductDescriptionViewModel[] productDescriptions = (from x in productDescriptionResponse.ProductDescriptions
																	 select GetProductDescriptionViewModel(x)).ToArray();
				return new ProductDescriptionDataViewModel(productDescriptionResponse, productDescriptions);
			}
			catch (Exception ex)
			{
				Log.Error(ex, "[ProductDescriptionViewModelBuilder][BuildAsync] There was an error retrieving products from Licence Server for the stored licence key.");
				// The dialog is queued to the UI thread while this method goes on to return the
				// error result.
				if (showErrorDialog)
				{
					Execute.OnUIThread(delegate
					{
						new ErrorReportView("There was an error contacting the Calretec Licencing Server.", ex).ShowDialog();
					});
				}

				// The exception is not rethrown, so callers only see its message through
				// FromError.
				return ProductDescriptionDataViewModel.FromError(ex.Message);
			}
		}

		/// <summary>
		/// Components are added in the same order as product.Components.
		/// </summary>
		private ProductDescriptionViewModel GetProductDescriptionViewModel(Contracts.ProductDescription product)
		{
			ProductDescriptionViewModel productViewModel = new ProductDescriptionViewModel(product, _shortcutFactory, _messageBoxService);
			ComponentDescriptionViewModel[] componentDescriptionViewModels = (from x in product.Components
																			  select GetComponentDescriptionViewModel(x, product)).ToArray();
			productViewModel.Components.AddRange(componentDescriptionViewModels);
			return productViewModel;
		}

		private ComponentDescriptionViewModel GetComponentDescriptionViewModel(Contracts.ComponentDescription component, Contracts.ProductDescription product)
		{
			// Stays null when the component's executable cannot be found, and the launch location
			// is then requested with a null version.
			Version installedVersion = null;
			try
			{
				installedVersion = _componentLocator.GetInstalledVersion(product.Name, component.Name);
			}
			catch (System.IO.FileNotFoundException ex)
			{
				Log.Error(ex, "Unable to find exe for {componentName} component", component.Name);
				Execute.OnUIThread(delegate
				{
					_messageBoxService.Show(ex.Message + "\r\n\r\nPlease contact Calretec support.", "Error", System.Windows.MessageBoxButton.OK);
				});
			}

			string launchLocation = _componentLocator.GetLaunchLocation(product.Name, component.Name, installedVersion);
			return new ComponentDescriptionViewModel(_componentUpgradeReleaseNotesService, _uriExistsService, _messageBoxService, product, component)
			{
				InstalledVersion = installedVersion,
				LaunchLocation = launchLocation
			};
		}
	}
}
