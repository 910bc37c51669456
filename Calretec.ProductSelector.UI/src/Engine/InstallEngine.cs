/*
 * Installs a product's components one at a time in the listed order, handing each to the component
 * install engine and creating shortcuts after each success. It stops at the first component whose
 * result is an error, so the returned list holds results only up to and including that failure.
 */
using System;
using System.Threading.Tasks;
using Calretec.ProductSelector.UI.Engine.Models;
using Calretec.ProductSelector.UI.ViewModels;
using System.Collections.Generic;

namespace Calretec.ProductSelector.UI.Engine
{
	public class InstallEngine : IInstallEngine
	{
		private readonly IComponentInstallEngine _componentInstallEngine;
		private readonly Func<IProgress<UpdatedProgress>, IProgressReporter> _progressReporterFactory;
		private readonly IShortcutFactory _shortcutFactory;

		public InstallEngine(
			IComponentInstallEngine componentInstallEngine,
			Func<IProgress<UpdatedProgress>, IProgressReporter> progressReporterFactory,
			IShortcutFactory shortcutFactory)
		{
			_componentInstallEngine = componentInstallEngine;
			_progressReporterFactory = progressReporterFactory;
			_shortcutFactory = shortcutFactory;
		}

		public async Task<IEnumerable<ProcessResult>> Install(
			InstallationInformation installationInformation,
			IProgress<UpdatedProgress> progress,
			ProductDescriptionViewModel product)
		{
			// Only this argument is checked; a null product fails later, when its name is read.
			if (installationInformation == null)
			{
				throw new ArgumentNullException(nameof(installationInformation));
			}

			var progressReporter = _progressReporterFactory(progress);

			progressReporter.Report($"Beginning {installationInformation.InstallationType.ToString()} installation for product {product.Name}.");

			var results = new List<ProcessResult>();

			foreach (var component in installationInformation.Components)
			{
				progressReporter.Report($"Beginning {installationInformation.InstallationType.ToString()} installation for component {component.Name}.");

				// Components are awaited one after another, never in parallel.
				var result = await _componentInstallEngine.Install(installationInformation, component, product, progress);
				results.Add(result);

				if (result.State == ProcessState.Error)
				{
					progressReporter.Report($"There was an error during {installationInformation.InstallationType.ToString()} installation for component {component.Name}.");
					// Later components are skipped; the product-level finished message below is
					// still reported.
					break;
				}

				// Shortcuts are made only for components that installed without error and ask for
				// them.
				if (component.RequiresShortcut)
				{
					progressReporter.Report("Creating shortcuts");
					_shortcutFactory.CreateShortcuts(product, component);
				}

				progressReporter.Report($"Finished {installationInformation.InstallationType.ToString()} installation for component {component.Name}.");
			}

			progressReporter.Report($"Finished {installationInformation.InstallationType.ToString()} installation for product {product.Name}.");
			// Callers must check the states in this list, because the method returns normally even
			// after a failure.
			return results;
		}
	}
}
