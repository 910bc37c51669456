/*
 * Takes status messages that carry no progress value.
 */
namespace Calretec.ProductSelector.InstallerContracts
{
    public interface IReporter
    {
        void ReportWithoutProgress(string message);
    }
}
