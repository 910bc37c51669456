/*
 * Reads and writes single user settings by naming a property of UserSettingsModel with a lambda
 * such as m => m.Options. Each read or write loads the whole model from the preference store; a
 * write sets the one property and stores the whole model back. Reads that find null fall back to
 * the same property on UserSettingsModel.Default. The cost estimate mode is gated by product
 * edition, and export and import of the settings file are passed straight to the store.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings;
using Calretec.ExpertEstimation.ClientInfrastructure.Storage;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Providers
{
    public class UserSettingsProvider : IUserSettingsProvider
    {
        private readonly IUserPreferenceStore _preferenceStore;
        private readonly IProductEditionProvider _productEditionProvider;

        public UserSettingsProvider(IUserPreferenceStore preferenceStore, IProductEditionProvider productEditionProvider)
        {
            _preferenceStore = preferenceStore;
            _productEditionProvider = productEditionProvider;
        }

        public TValue GetSetting<TValue>(Expression<Func<UserSettingsModel, TValue>> propertyExpression)
        {
            var property = GetPropertyInfo(propertyExpression);
            var model = GetModel();
            // The fallback only matters for reference or nullable types; a value-type property
            // boxes to a non-null object, so its stored value is always returned.
            return (TValue)(property.GetValue(model) ?? property.GetValue(UserSettingsModel.Default));
        }

        public void StoreSetting<TValue>(Expression<Func<UserSettingsModel, TValue>> propertyExpression, TValue value)
        {
            var property = GetPropertyInfo(propertyExpression);
            var model = GetModel();
            // All other properties keep the values just loaded, so storing the model afterwards
            // changes only this one setting.
            property.SetValue(model, value);
            StoreModel(model);
        }

        public CostEstimateCalculationMode GetPermittedCostEstimateMode(Func<UserSettingsModel, CostEstimateCalculationMode> costEstimateSettingFunc)
        {
            // Editions below Professional always get Quantity, whatever the stored setting says,
            // and the delegate is not called.
            if (!_productEditionProvider.GetEdition().IsAtLeast(FeatureToggling.Editions.Professional))
            {
                return CostEstimateCalculationMode.Quantity;
            }

            return costEstimateSettingFunc(GetModel());
        }

        public string ExportUserSettingsToFile(string exportFilePath)
        {
            return _preferenceStore.ExportUserPreferencesToFile(exportFilePath);
        }

        public string ImportUserPreferencesFromFile(string filePath)
        {
            return _preferenceStore.ImportUserPreferencesFromFile(filePath);
        }

        private UserSettingsModel GetModel()
        {
            return _preferenceStore.GetOrCreate<UserSettingsModel>(false);
        }

        private void StoreModel(UserSettingsModel model)
        {
            _preferenceStore.AddOrUpdate(model, false);
        }

        private static PropertyInfo GetPropertyInfo<TValue>(Expression<Func<UserSettingsModel, TValue>> property)
        {
            // The body must be a plain member access: m => m.Options passes, while m =>
            // (object)m.Options has a conversion node as its body and throws ArgumentException.
            if (!(property.Body is MemberExpression memberExpression))
            {
                throw new ArgumentException("Invalid property expression", nameof(property));
            }

            // Only the last member's name is kept and looked up on UserSettingsModel, so for m =>
            // m.Options the property named Options is read or written.
            var propertyName = memberExpression.Member.Name;
            return typeof(UserSettingsModel).GetProperty(propertyName);
        }
    }
}
