/*
 * Contract for loading user preferences, creating them when absent, and saving them back.
 */
using Calretec.ProductSelector.UI.Models.UserPreferences;

namespace Calretec.ProductSelector.UI
{
    public interface IUserPreferenceStore
    {
        UserPreferenceModel GetOrCreate();

        void AddOrUpdate(UserPreferenceModel model);
    }
}
