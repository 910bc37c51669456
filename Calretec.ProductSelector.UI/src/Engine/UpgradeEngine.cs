/*
 * Upgrades a product in three passes over its components: first it retrieves every installer and
 * gets the licence agreement accepted, then it uninstalls each component, and finally it installs
 * the new versions through the install engine. Retrieval and licence failures return before
 * anything is uninstalled, and an uninstall failure returns before anything is installed. The
 * outcome comes back as a single ProcessResult, with error messages joined into one string.
 */
using Calretec.ProductSelector.UI.Extensions;
using System;
using System.Linq;
using System.Threading.Tasks;
using Calretec.ProductSelector.InstallerContracts;
using Calretec.ProductSelector.UI.Engine.ComponentDownloaders;
using Calretec.ProductSelector.UI.Engine.Models;
using Calretec.ProductSelector.UI.Models;
using Calretec.ProductSelector.UI.ViewModels;

namespace Calretec.ProductSelector.UI.Engine
{
    public class UpgradeEngine : IUpgradeEngine
    {
        private readonly IInstallEngine _installEngine;
        private readonly IUninstallEngine _uninstallEngine;
        private readonly Func<IProgress<UpdatedProgress>, IProgressReporter> _progressReporterFactory;
        private readonly IComponentRetriever _componentRetriever;
        private readonly ILicenceAgreementProcessor _licenceAgreementProcessor;
        private readonly ILog _logger;
        /// <summary>
        /// Created anew at the start of each Upgrade call from the progress passed in; it is the
        /// only state kept between calls.
        /// </summary>
        private IProgressReporter _progressReporter;

        public UpgradeEngine(
            IInstallEngine installEngine,
            IUninstallEngine uninstallEngine,
            Func<IProgress<UpdatedProgress>, IProgressReporter> progressReporterFactory,
            IComponentRetriever componentRetriever,
            ILicenceAgreementProcessor licenceAgreementProcessor,
            ILog logger)
        {
            _installEngine = installEngine;
            _uninstallEngine = uninstallEngine;
            _progressReporterFactory = progressReporterFactory;
            _componentRetriever = componentRetriever;
            _licenceAgreementProcessor = licenceAgreementProcessor;
            _logger = logger;
        }

        public async Task<ProcessResult> Upgrade(
            UpgradeInformation upgradeInformation,
            IProgress<UpdatedProgress> progress,
            ProductDescriptionViewModel product)
        {
            _progressReporter = _progressReporterFactory(progress);
            _progressReporter.Report($"Beginning upgrade of product {product.Name}.");

            var anyComponentsFailed = false;
            var errors = string.Empty;

            // The licence-accepted flag on this object is checked and set in the loop below, and
            // the object is then passed to the install engine.
            var installationInformation = upgradeInformation.GetInstallationInformation();

            foreach (var component in upgradeInformation.Components)
            {
                try
                {
                    // The retrieved installer bytes are stored on the component and also feed the
                    // licence check below.
                    component.InstallerBytes = await _componentRetriever.RetrieveComponent(
                        upgradeInformation.InstallationType,
                        upgradeInformation.SourceLocation,
                        component,
                        product,
                        progress);
                }
                catch (Exception ex)
                {
                    var errorMessage = $"There was an error retrieving the {product.Name} {component.Name} installer.";
                    _logger.Error(errorMessage);
                    _logger.Error(ex.Format());

                    // A retrieval failure returns at once, before any component has been
                    // uninstalled.
                    return ProcessResult.Error(errorMessage);
                }

                // The licence is shown at most once per upgrade: after the first acceptance the
                // flag skips the check, so with three components only the first component's
                // installer is checked.
                if (!installationInformation.IsLicenceAgreementAccepted)
                {
                    _progressReporter.Report("Loading licence agreement", 14);
	                if (!_licenceAgreementProcessor.ProcessLicenceAgreement(component.InstallerBytes))
	                {
		                // Declining ends the upgrade before any component is uninstalled.
		                return ProcessResult.Error("Licence agreement was not accepted.");
	                }
	
	                installationInformation.IsLicenceAgreementAccepted = true;
                }
            }

            foreach (var component in upgradeInformation.Components)
            {
                // Components are uninstalled in listed order; the loop stops at the first failure,
                // leaving earlier components removed and later ones still installed.
                var uninstallResult = _uninstallEngine.Uninstall(product, component, progress);
                if (uninstallResult.State == ProcessState.Error)
                {
                    _progressReporter.Report($"There was an error during uninstall of {product.Name} {component.Name}.");
                    anyComponentsFailed = true;
                    // Only the one failing message is collected, since the loop breaks right
                    // after.
                    errors += uninstallResult.ErrorMessage + "\n";
                    break;
                }
            }

            if (anyComponentsFailed)
            {
                return ProcessResult.Error(errors);
            }

            // Only error results are kept; the install engine itself stops at its first failing
            // component.
            var installResults = (await _installEngine.Install(
                installationInformation,
                progress,
                product)).Where(result => result.State == ProcessState.Error).ToArray();

            if (installResults.Any())
            {
                _progressReporter.Report(
                    $"There was an error during installation of updates to product {product.Name}. Product has been uninstalled, manual intervention required. Please contact Calretec Support.");

                // Each message is prefixed with a newline, so two errors A and B give a newline,
                // A, a newline, then B.
                return ProcessResult.Error(
                    installResults.Aggregate(
                        string.Empty,
                        (current, next) => $"{current}{Environment.NewLine}{next.ErrorMessage}"));
            }

            _progressReporter.Report($"Finished upgrade of product {product.Name}.");

            return ProcessResult.Success();
        }
    }
}
