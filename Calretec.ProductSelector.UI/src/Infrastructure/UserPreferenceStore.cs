using System.IO;
using Calretec.ProductSelector.Core;
using Calretec.ProductSelector.UI.Models.UserPreferences;
using Newtonsoft.Json;
using Serilog;

namespace Calretec.ProductSelector.UI.Infrastructure
{
	/// <summary>
	/// Keeps the user preferences as JSON under the user's data folder and the licence preferences
	/// under the machine-wide licence folder. Each model is read once and kept; Save writes both.
	/// </summary>
	public sealed class UserPreferenceStore : IUserPreferenceStore
	{
		private const string UserPreferencesFileName = "UserPreferences.json";
		private const string LicencePreferencesFileName = "LicencePreferences.json";

		private readonly string _userPreferencesPath;
		private readonly string _licencePreferencesPath;
		private UserPreferenceModel _model;
		private LicencePreferenceModel _licenceModel;

		public UserPreferenceStore()
			: this(Constants.UserPreferences.UserDataPath, Constants.UserPreferences.LicenceDataPath)
		{
		}

		public UserPreferenceStore(string userDataPath, string licenceDataPath)
		{
			_userPreferencesPath = Path.Combine(userDataPath, UserPreferencesFileName);
			_licencePreferencesPath = Path.Combine(licenceDataPath, LicencePreferencesFileName);
		}

		public UserPreferenceModel GetModel()
		{
			return _model ??= Read<UserPreferenceModel>(_userPreferencesPath);
		}

		public LicencePreferenceModel GetLicenceModel()
		{
			return _licenceModel ??= Read<LicencePreferenceModel>(_licencePreferencesPath);
		}

		public void Save()
		{
			Write(_userPreferencesPath, GetModel());
			Write(_licencePreferencesPath, GetLicenceModel());
		}

		/// <summary>
		/// Replaces both models with defaults, keeping only the given licence key, and saves them.
		/// </summary>
		public void CreateNew(string licenceKey)
		{
			_model = new UserPreferenceModel();
			_licenceModel = new LicencePreferenceModel { LicenceKey = licenceKey };
			Save();
		}

		private static T Read<T>(string path) where T : new()
		{
			if (!File.Exists(path))
			{
				return new T();
			}

			try
			{
				return JsonConvert.DeserializeObject<T>(File.ReadAllText(path)) ?? new T();
			}
			catch (JsonException ex)
			{
				Log.Error(ex, "[UserPreferenceStore] Could not read {path}; defaults are used.", path);
				return new T();
			}
		}

		private static void Write<T>(string path, T model)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(path)!);
			File.WriteAllText(path, JsonConvert.SerializeObject(model, Formatting.Indented));
		}
	}
}
