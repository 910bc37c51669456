/*
 * Logging contract with an Initialize call, a base path query, and info and error messages.
 */
namespace Calretec.ProductSelector.InstallerContracts
{
    public interface ILog
    {
        void Initialize();
        string GetBasePath();
        void Info(string message);
        void Error(string message);
    }
}
