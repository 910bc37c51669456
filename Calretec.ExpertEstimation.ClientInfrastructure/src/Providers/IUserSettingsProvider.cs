/*
 * Reads and writes user settings chosen by expressions over UserSettingsModel, picks a permitted
 * cost estimate mode, and exports or imports settings files, each returning a string.
 */
using System;
using System.Linq.Expressions;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Providers
{
    public interface IUserSettingsProvider
    {
        /// <summary>
        /// Taking an Expression rather than a plain delegate lets the implementation inspect which
        /// property a lambda such as s =&gt; s.SomeProperty names.
        /// </summary>
        TValue GetSetting<TValue>(Expression<Func<UserSettingsModel, TValue>> propertyExpression);
        void StoreSetting<TValue>(Expression<Func<UserSettingsModel, TValue>> propertyExpression, TValue value);
        CostEstimateCalculationMode GetPermittedCostEstimateMode(Func<UserSettingsModel, CostEstimateCalculationMode> costEstimateSettingFunc);
        string ExportUserSettingsToFile(string exportFilePath);
        string ImportUserPreferencesFromFile(string filePath);
    }
}
