
/*
 * Stores user preference models by type. The new() constraint lets GetOrCreate make an instance,
 * and its decrypt flag pairs with the encrypt flag on AddOrUpdate. One AddOrUpdate overload also
 * marks the save as temporary. Flush and file import and export work on the store as a whole.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Storage;

public interface IUserPreferenceStore
{
    T GetOrCreate<T>(bool decrypt = false) where T : class, IUserPreferenceStoreType, new();
    void AddOrUpdate<T>(T model, bool encrypt = false) where T : class, IUserPreferenceStoreType, new();
    void AddOrUpdate<T>(T model, bool encrypt, bool isTemporary) where T : class, IUserPreferenceStoreType, new();
    void Flush();
    bool IsUsingTemporaryPreferences { get; }
    string ExportUserPreferencesToFile(string exportFilePath);
    string ImportUserPreferencesFromFile(string filePath);
}
