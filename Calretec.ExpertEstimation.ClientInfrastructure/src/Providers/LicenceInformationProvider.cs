/*
 * Resolves licence information, preferring the model held in the user preference store and falling
 * back to the licence details in the application setup configuration when the stored model is not
 * valid. The fallback fills the stored model in place, and GetLicenceInformation returns it
 * without storing it. StoreLicenceInformation is the path that writes a model back, flushes the
 * store and publishes a client message announcing the change.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.ConfigurationServices;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture;
using Calretec.ExpertEstimation.ClientInfrastructure.Models;
using Calretec.ExpertEstimation.ClientInfrastructure.Storage;
using Calretec.ExpertEstimation.Extensions;
using Calretec.InterApp.Licensing;
using System;
using Serilog;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Providers
{
    public class LicenceInformationProvider : ILicenceInformationProvider
    {
        private readonly IUserPreferenceStore _preferenceStore;
        private readonly IClientEventBroker _clientEventBroker;
        private readonly IApplicationSetupConfigurationProvider _applicationSetupConfigurationProvider;

        public LicenceInformationProvider(
            IUserPreferenceStore preferenceStore,
            IClientEventBroker clientEventBroker,
            IApplicationSetupConfigurationProvider applicationSetupConfigurationProvider)
        {
            _preferenceStore = preferenceStore;
            _clientEventBroker = clientEventBroker;
            _applicationSetupConfigurationProvider = applicationSetupConfigurationProvider;
        }

        public LicenceInformationModel GetLicenceInformation()
        {
            // Gets the stored model or a new one, so the caller always receives an instance even
            // when nothing was stored.
            var preferenceStoreModel = _preferenceStore.GetOrCreate<LicenceInformationModel>(true);
            if (preferenceStoreModel.IsValid()) return preferenceStoreModel;

            Log.Verbose("Licence information read from preference store is invalid or missing. Attempting to load licence information from a configuration file.");
            return LoadFromLicenceConfigFile(preferenceStoreModel);
        }

        /// <summary>
        /// Every failure path logs a warning and returns the passed model unchanged; the key is set
        /// before the edition is checked, so a valid key with a bad edition still yields the new
        /// key alongside the model's previous edition.
        /// </summary>
        private LicenceInformationModel LoadFromLicenceConfigFile(LicenceInformationModel model)
        {
            var configurationModel = _applicationSetupConfigurationProvider.GetConfigurationModel();
            // A null configuration model, missing licence details or a blank key all end here.
            if (configurationModel?.Configuration.LicenceDetails == null || configurationModel.Configuration.LicenceDetails.LicenceKey.IsNullOrWhiteSpace())
            {
                Log.Warning("No Licence information was found in the config file.");
                return model;
            }

            // The key is trimmed before validation, so surrounding whitespace in the config file
            // does not fail the check.
            var licenceKey = configurationModel.Configuration.LicenceDetails.LicenceKey.Trim();
            if (!LicenceKeyValidator.Validate(licenceKey))
            {
                Log.Warning("The licence key found in the config file failed validation.");
                return model;
            }

            model.LicenceKey = licenceKey;

            var productEdition = configurationModel.Configuration.LicenceDetails.ProductEdition;
            if (string.IsNullOrEmpty(productEdition))
            {
                Log.Warning("The Product Edition was blank.");
            }
            else
            {
                productEdition = productEdition.Trim();
                // This overload matches member names case-sensitively and also accepts numeric
                // strings, so "1" parses even when no member has that value.
                var hasProductEdition = Enum.TryParse(productEdition, out ProductEditionType configuredProductEdition);
                if (hasProductEdition)
                    model.ProductEditionType = configuredProductEdition;
                else
                    Log.Warning("The Edition {configuredProductEdition} could not be resolved as an eligible Product Edition.", productEdition);
            }

            return model;
        }

        /// <summary>
        /// Store a new model in the internal preference store and push it out on
        /// the message broker.
        /// </summary>
        /// <param name="model">A model with the licence information to store.</param>
        public void StoreLicenceInformation(LicenceInformationModel model)
        {
            // Stamped before storing so the stored copy and the published model carry the same
            // time.
            model.DateUpdated = DateTimeOffset.Now;
            _preferenceStore.AddOrUpdate(model, true, !model.IsValid());
            // The model is stored and flushed before the message goes out, and it is published
            // even when IsValid is false.
            _preferenceStore.Flush();
            _clientEventBroker.PublishClientMessage(new LicenceInformationModelUpdatedClientMessage(model));
        }
    }
}
