/*
 * Backs the main product-selection screen. On activation it loads product descriptions through the
 * builder, fills the bound product list, selects the first entry and exposes the online status and
 * version-limit flags to the view. When the builder returns no products, it builds a placeholder
 * product whose invalid-licence components come from whatever is installed locally, so the user
 * can still activate. The launch, install, upgrade and uninstall actions work on the selected
 * product and pass the work to the installation services. Startup arguments held in StartupArgs
 * can trigger one of these actions after a load, and a reload message only sets a flag that the
 * next activation acts on.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Caliburn.Micro;
using DevExpress.Mvvm;
using Calretec.ProductSelector.Core;
using Calretec.ProductSelector.Core.Engine;
using Calretec.ProductSelector.Core.Engine.Models;
using Calretec.ProductSelector.Core.Infrastructure;
using Calretec.ProductSelector.UI.Builders;
using Calretec.ProductSelector.UI.Infrastructure;
using Calretec.ProductSelector.UI.Messages;
using Calretec.ProductSelector.Contracts;
using Calretec.ProductSelector.UI.Interfaces;
using Calretec.ProductSelector.UI.Properties;
using Serilog;

namespace Calretec.ProductSelector.UI.ViewModels
{
	public sealed class ProductSelectorViewModel : ViewModelBase
		, IHostABusy
		, IHandle<ProductReloadRequiredMessage>
		, IHandle<OfflineInstallationRequest>
	{
		private readonly IProductDescriptionViewModelBuilder _productDescriptionViewModelBuilder;
		private readonly IUserPreferenceStore _userPreferenceStore;
		private readonly IComponentLocator _componentLocator;
		private readonly IInstallationServices _installationServices;
		private readonly IShortcutFactory _shortcutFactory;
		private readonly IShellInstanceDetector _shellInstanceDetector;
		private readonly IApplicationConfiguration _applicationConfiguration;
		private readonly IMessageBoxService _messageBoxService;
		private ProductDescriptionViewModelBase _selectedProduct;
		private bool _isOnline;
		/// <summary>
		/// Starts true so the first activation always loads. PopulateInformation clears it and
		/// ProductReloadRequiredMessage sets it again.
		/// </summary>
		private bool _productReloadRequired = true;

		public ProductSelectorViewModel(IProductDescriptionViewModelBuilder productDescriptionViewModelBuilder,
			IEventAggregator eventAggregator,
			IUserPreferenceStore userPreferenceStore,
			IComponentLocator componentLocator,
			IInstallationServices installationServices,
			IShortcutFactory shortcutFactory,
			IShellInstanceDetector shellInstanceDetector,
			IApplicationConfiguration applicationConfiguration,
			IMessageBoxService messageBoxService,
			ServiceControlsViewModel.Factory serviceControlsViewModelFactory) : base(eventAggregator)
		{
			_productDescriptionViewModelBuilder = productDescriptionViewModelBuilder;
			_userPreferenceStore = userPreferenceStore;
			_componentLocator = componentLocator;
			_installationServices = installationServices;
			_shortcutFactory = shortcutFactory;
			_shellInstanceDetector = shellInstanceDetector;
			_messageBoxService = messageBoxService;
			_applicationConfiguration = applicationConfiguration;
			Products = new BindableCollection<ProductDescriptionViewModelBase>();
			ServiceControls = serviceControlsViewModelFactory(this);
			// The command runs the same load path that activation uses, but without the
			// startup-argument handling.
			ReloadCommand = new AsyncCommand(ReloadAsync);
			DisplayName = "Main";
		}

		public ServiceControlsViewModel ServiceControls { get; }

		public bool IsBusy { get; private set; }
		
		public string BusyMessage { get; private set; }

		public BindableCollection<ProductDescriptionViewModelBase> Products { get; }

		public ICommand ReloadCommand { get; }

		public ProductDescriptionViewModelBase SelectedProduct
		{
			get => _selectedProduct;
			set
			{
				// Skips redundant notifications. A real change also notifies IsProductSelected and
				// CanLaunch because both are computed from the selection.
				if (Equals(value, _selectedProduct)) return;
				_selectedProduct = value;
				NotifyOfPropertyChange(() => SelectedProduct);
				NotifyOfPropertyChange(() => IsProductSelected);
				NotifyOfPropertyChange(() => CanLaunch);
			}
		}

		/// <summary>
		/// A NoAvailableProductsViewModel entry counts as no selection, even though SelectedProduct
		/// is non-null.
		/// </summary>
		public bool IsProductSelected => SelectedProduct != null && !(SelectedProduct is NoAvailableProductsViewModel);

		/// <summary>
		/// These four flags raise no notification of their own; the view learns of new values only
		/// through NotifyUiOfLimitations.
		/// </summary>
		public bool VersionLimitedByLicenceConfiguration { get; set; }

		public bool VersionLimitedByMaintenanceStatus { get; set; }

		public bool VersionLimitedByProductSelector { get; set; }

		public bool ProductSelectorUpgradeAvailable { get; set; }

		/// <summary>
		/// True if any of the three limits is set. For example, a limit only by maintenance status
		/// still gives true.
		/// </summary>
		public bool LimitationsExist =>
			VersionLimitedByProductSelector || VersionLimitedByMaintenanceStatus || VersionLimitedByLicenceConfiguration;

		public bool IsOnline
		{
			get => _isOnline;
			set
			{
				if(_isOnline == value) return;
				_isOnline = value;
				NotifyOfPropertyChange(()=>IsOnline);
				NotifyOfPropertyChange(()=>OnlineStatus);
			}
		}

		/// <summary>
		/// Stays current in the view because the IsOnline setter also raises a notification for
		/// OnlineStatus.
		/// </summary>
		public string OnlineStatus => IsOnline ? "Licencing currently online. Server : " + _applicationConfiguration.ExtranetUrl : "Licencing currently offline. Server :  " + _applicationConfiguration.ExtranetUrl;

		protected override async Task OnActivateAsync(CancellationToken cancellationToken)
		{
			// When no reload is pending, activation returns early, so startup arguments are
			// checked only on an activation that reloads.
			if (!_productReloadRequired) return;
			await ReloadAsync();

			//check command line arguments
			var arguments = StartupArgs.ParsedStartupArgs;
			// Clearing the static value before acting consumes the arguments once, so a later
			// reloading activation does not repeat the action.
			StartupArgs.ParsedStartupArgs = null;
			if(arguments == null) return;
			Log.Information("Found startup args, launching action");
			await PerformCommandLineActionAsync(arguments.ProductName, arguments.ComponentName, arguments.RestartAction, arguments.ComponentVersion);
		}

		private async Task ReloadAsync()
		{
			// Without a licence key the application is already shutting down, and nothing is
			// loaded or marked busy.
			if(!CheckLicenceHasBeenEntered()) return;
			try
			{
				SetBusy("Loading products");
				var result = await _productDescriptionViewModelBuilder.BuildAsync(true);
				PopulateInformation(result);
				NotifyUiOfLimitations();
				// Published only after the list and the limit flags are updated, so handlers see
				// the new state.
				await EventAggregator.PublishOnUIThreadAsync(new UserReloadMessageRequest());
			}
			finally
			{
				// Clears the busy state even when the build or population throws; the exception
				// still propagates to the caller.
				SetNotBusy();
			}
		}

		private void PopulateInformation(ProductDescriptionDataViewModel result)
		{
			try
			{
				// A null description list is treated as empty. Taking an array snapshot lets the
				// length check below see the same set that was added.
				var products = result.ProductDescriptions?.ToArray() ?? [];
				Products.Clear();
				Products.AddRange(products);
				// A result flagged with an error shows licencing as offline.
				IsOnline = !result.Error;

				//add the expert estimation product desc for the activating process
				if (products.Length == 0)
				{
					var defaultExpertEstimation = new ProductDescription { Name = "Expert Estimation" };

					var defaultProduct = new ProductDescriptionViewModel(defaultExpertEstimation, _shortcutFactory, _messageBoxService)
					{
						Name = "Expert Estimation",
						InvalidLicenceKey = true,
					};

					Products.Add(defaultProduct);

					// The Shell component is created as launchable and the Server one is not.
					// Either is skipped when it is not installed, because the helper returns null.
					var shell = AddComponentDescriptionViewModelInvalidLicenceKeyToProduct(defaultExpertEstimation, "Shell", true);
					if (shell != null)
						defaultProduct.Components.Add(shell);

					var estimator = AddComponentDescriptionViewModelInvalidLicenceKeyToProduct(defaultExpertEstimation, "Server", false);
					if (estimator != null)
						defaultProduct.Components.Add(estimator);
				}

				try
				{
					// Products holds at least one entry at this point (the placeholder when the
					// builder returned none), so the first entry becomes the selection.
					SelectedProduct = Products.FirstOrDefault();
				}
				catch (Exception ex)
				{
					Log.Error(ex, "An error occurred: Products sequence is empty or null.");
				}

				// These are copied without notification; ReloadAsync raises the notifications
				// right after this method returns.
				VersionLimitedByLicenceConfiguration = result.MaximumVersionLimitedByLicenceConfiguration;
				VersionLimitedByMaintenanceStatus = result.MaximumVersionLimitedByMaintenanceStatus;
				VersionLimitedByProductSelector = result.MaximumVersionLimitedByProductSelector;
				ProductSelectorUpgradeAvailable = result.ProductSelectorUpgradeAvailable;
			}
			finally
			{
				// Runs even if population throws, so a failed population is not retried on the
				// next activation unless a reload message arrives.
				IsBusy = false;
				_productReloadRequired = false;
			}
		}
		/// <summary>
		/// Builds a component entry from the locally installed version and returns null when the
		/// component is not installed. The installed version is converted to a VersionNumber
		/// through its string form.
		/// </summary>
		private ComponentDescriptionInvalidLicenceKeyViewModel AddComponentDescriptionViewModelInvalidLicenceKeyToProduct(ProductDescription product, string componentName, bool canLaunch)
		{
			var installedVersion = _componentLocator.GetInstalledVersion(product.Name, componentName);
			if (installedVersion == null) return null;
			var componentDescription = new ComponentDescription
			{
				Name = componentName,
				Version = new VersionNumber(installedVersion.ToString())
			};
			// The launch location is looked up for the exact installed version found above.
			var launchLocation = _componentLocator.GetLaunchLocation(product.Name, componentName, installedVersion);
			var shell = new ComponentDescriptionInvalidLicenceKeyViewModel(null, null, _messageBoxService, product, componentDescription, canLaunch)
			{
				InstalledVersion = installedVersion,
				LaunchLocation = launchLocation
			};

			return shell;
		}

		/// <summary>
		/// Needed because the limit flags and LimitationsExist have no notifying setters.
		/// </summary>
		private void NotifyUiOfLimitations()
		{
			NotifyOfPropertyChange(() => VersionLimitedByProductSelector);
			NotifyOfPropertyChange(() => VersionLimitedByLicenceConfiguration);
			NotifyOfPropertyChange(() => VersionLimitedByMaintenanceStatus);
			NotifyOfPropertyChange(() => ProductSelectorUpgradeAvailable);
			NotifyOfPropertyChange(() => LimitationsExist);
		}

		private bool CheckLicenceHasBeenEntered()
		{
			// A blank or whitespace key counts as missing. The method then shows an error, shuts
			// the application down and returns false so the caller stops.
			var licenceOption = _userPreferenceStore.GetLicenceModel().LicenceKey;
			if(!string.IsNullOrWhiteSpace(licenceOption)) return true;
			_messageBoxService.Show("The licence key must be provided to use the Product Selector" , "No licence key", MessageBoxButton.OK, MessageBoxImage.Hand);
			Application.Current.Shutdown();
			return false;
		}

		/// <summary>
		/// Shuts the application down only when the user confirms the update prompt.
		/// </summary>
		public void ProductSelectorUpdate()
		{
			if (PromptForProductSelectorUpdate(null))
			{
				Application.Current.Shutdown();
			}
		}

		public void ProductSelectorUpdate(ComponentDescriptionViewModel component)
		{
			if (PromptForProductSelectorUpdate(component))
			{
				Application.Current.Shutdown();
			}
		}

		/// <summary>
		/// Expects a product to be selected.
		/// </summary>
		public void RecreateShortcuts()
		{
			SelectedProduct.RecreateShortcuts();
		}

		/// <summary>
		/// With no selection the null-conditional gives null, which does not equal true, so the
		/// result is false.
		/// </summary>
		public bool CanLaunch => SelectedProduct?.CanLaunch == true;

		public void Launch()
		{
			Process.Start(SelectedProduct.LaunchLocation);
		}

		/// <summary>
		/// A component's own Launch button: starts that component, not the product's first
		/// launchable one.
		/// </summary>
		public void Launch(ComponentDescriptionViewModel component)
		{
			Process.Start(component.LaunchLocation);
		}

		public async Task Install()
		{
			// Acts only when the selection is a ProductDescriptionViewModel; any other selection,
			// or none, makes it a no-op.
			if (SelectedProduct is not ProductDescriptionViewModel viewModel)
			{
				return;
			}
			await _installationServices.InstallAsync(viewModel.Product);
		}

		public async Task Install(ComponentDescriptionViewModel component)
		{
			if (SelectedProduct is not ProductDescriptionViewModel viewModel)
			{
				return;
			}

			await _installationServices.InstallAsync(component.Component, viewModel.Product);
		}
		
		/// <summary>
		/// Does not depend on the current selection.
		/// </summary>
		public async Task OfflineInstall()
		{
			await _installationServices.OfflineInstallAsync();
		}

		public async Task Upgrade(ComponentDescriptionViewModel component)
		{
			if (SelectedProduct is not ProductDescriptionViewModel viewModel)
			{
				return;
			}

			await _installationServices.UpgradeAsync(component.Component, viewModel.Product);
		}

		private bool PromptForProductSelectorUpdate(ComponentDescriptionViewModel component)
		{
			// Without a component, the user sees a general Yes/No prompt, and Yes means the caller
			// shuts the application down.
			if(component == null)
			{
				var result = _messageBoxService.Show(Resources.ProductSelectorUpdateRequired,
					Resources.ProductSelectorUpdateRequiredTitle,
					MessageBoxButton.YesNo);
				return result == MessageBoxResult.Yes;
			}

			// With a component, the message names its required Product Selector version, name and
			// version. OK opens the download page and returns true.
			var detailed = $"{Resources.ProductSelectorUpdateRequiredDetailed} {component.RequiredProductSelectorVersion}, {component.Name}, {component.Version}";
			var detailedResult = _messageBoxService.Show(detailed,
				Resources.ProductSelectorUpdateRequired,
				MessageBoxButton.OKCancel);
		 
			var openDownloadPage =  detailedResult == MessageBoxResult.OK;
			if(openDownloadPage)
			{
				ProcessUtils.OpenUrl( "https://downloads.example/ProductSelector");
			}
			return openDownloadPage;
		}

		private async Task PerformCommandLineActionAsync(string productName, StartupArgsComponentType? componentType, InstallActionType? restartAction, string componentVersion)
		{
			// Both the component type and the action are required. The product is matched by name,
			// ignoring case, and no match means nothing happens.
			if(componentType == null || restartAction == null) return;
			
			var productSelected = Products.FirstOrDefault(item => string.Equals(item.Name, productName, StringComparison.OrdinalIgnoreCase));
			if(productSelected == null) return;
			SelectedProduct = productSelected;
			//special self upgrade
			if(componentType == StartupArgsComponentType.All)
			{
				await Install();
				return;
			}
			//find component
			var componentSelected = productSelected.Components.FirstOrDefault(item => string.Equals(item.Name, componentType.ToString(), StringComparison.OrdinalIgnoreCase));
			if(componentSelected == null) return;

			//select the specified version
			if(!string.IsNullOrWhiteSpace(componentVersion))
			{
				var availableVersion = componentSelected.Component.AvailableVersions.FirstOrDefault(item => string.Equals(item.VersionNumber.Version, componentVersion,StringComparison.OrdinalIgnoreCase));
				if(availableVersion != null)
				{
					componentSelected.Component.Version = availableVersion.VersionNumber;
				}
			}

			// Each action runs only if the component allows it, and an unrecognised action throws.
			switch (restartAction)
			{
				case InstallActionType.Install:
					if (componentSelected.CanInstall)
						await Install(componentSelected);
					break;
				case InstallActionType.Upgrade:
					if (componentSelected.CanUpgrade)
						await Upgrade(componentSelected);
					break;
				case InstallActionType.Uninstall:
					if (componentSelected.CanUninstall)
						await Uninstall(componentSelected);
					break;
			default:
				throw new InvalidOperationException($"Restart action not supported {restartAction}");
			}
		}

		public async Task Uninstall(ComponentDescriptionViewModel component)
		{
			if (SelectedProduct is not ProductDescriptionViewModel viewModel)
			{
				return;
			}

			await _installationServices.UninstallAsync(component.Component, viewModel.Product);
		}

		public Task HandleAsync(ProductReloadRequiredMessage message, CancellationToken cancellationToken)
		{
			// Only marks a reload as pending; the reload happens on the next activation.
			_productReloadRequired = true;
			return Task.CompletedTask;
		}

		public async Task HandleAsync(OfflineInstallationRequest message, CancellationToken cancellationToken)
		{
			await OfflineInstall();
		}

		public void SetBusy(string message)
		{
			BusyMessage = message;
			IsBusy = true;
			NotifyOfPropertyChange(() => IsBusy);
			NotifyOfPropertyChange(() => BusyMessage);
			// Re-raising the limitation notifications keeps the view in step when the busy state
			// changes.
			NotifyUiOfLimitations();
		}

		public void SetNotBusy()
		{
			IsBusy = false;
			BusyMessage = string.Empty;
			NotifyOfPropertyChange(() => IsBusy);
			NotifyOfPropertyChange(() => BusyMessage);
			NotifyUiOfLimitations();
		}
	}
}
