/*
 * Holds the user's preferences; GetLicenceModel supplies the licence key that product loading
 * requires, and Save persists the changes.
 */
using Calretec.ProductSelector.UI.Models.UserPreferences;

namespace Calretec.ProductSelector.UI.Infrastructure
{
	public interface IUserPreferenceStore
	{
		UserPreferenceModel GetModel();

		void Save();

		void CreateNew(string licenceKey);

		LicencePreferenceModel GetLicenceModel();
	}
}
