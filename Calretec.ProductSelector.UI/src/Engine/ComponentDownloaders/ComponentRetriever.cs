/*
 * Picks the installer locator registered for the requested installation type and returns the
 * component package bytes that locator produces. Each locator comes wrapped in Autofac metadata
 * whose InstallationType is matched against the request. A progress reporter built from the
 * caller's IProgress is handed to the locator, and the fetch is bracketed by a start message and a
 * finish message.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Autofac.Features.Metadata;
using Calretec.ProductSelector.UI.Engine.Models;
using Calretec.ProductSelector.UI.Engine.ProductInstallerLocators;
using Calretec.ProductSelector.UI.ViewModels;

namespace Calretec.ProductSelector.UI.Engine.ComponentDownloaders
{
    public class ComponentRetriever : IComponentRetriever
    {
        private readonly System.Collections.Generic.IEnumerable<Meta<IComponentInstallerLocator, InstallMetadata>> _installerLocators;
        /// <summary>
        /// Wraps the caller's IProgress in an IProgressReporter; a new one is built on every call.
        /// </summary>
        private readonly Func<IProgress<UpdatedProgress>, IProgressReporter> _progressReporterFactory;

        public ComponentRetriever(System.Collections.Generic.IEnumerable<Meta<IComponentInstallerLocator, InstallMetadata>> installerLocators, Func<IProgress<UpdatedProgress>, IProgressReporter> progressReporterFactory)
        {
            _installerLocators = installerLocators;
            _progressReporterFactory = progressReporterFactory;
        }

        public async Task<byte[]> RetrieveComponent(InstallationType installationType, string sourceLocation, ComponentDescriptionViewModel component, ProductDescriptionViewModel product, IProgress<UpdatedProgress> progress)
        {
            var progressReporter = _progressReporterFactory(progress);
            progressReporter.Report("Retrieving component installer.");

            // First throws InvalidOperationException if no locator's metadata matches, for example
            // for InstallationType.None with no such registration. A locator exception propagates,
            // and the finish message is then never reported.
            var installer = await _installerLocators.First(i => i.Metadata.InstallationType == installationType).Value.Locate(product, component, sourceLocation, progressReporter);

            progressReporter.Report("Finished retrieving component installer.");
            return installer;
        }
    }
}
