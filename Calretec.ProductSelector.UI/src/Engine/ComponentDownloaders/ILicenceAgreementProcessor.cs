/*
 * Contract that takes a package's zip bytes and returns whether its licence agreement counts as
 * accepted.
 */
using Calretec.ProductSelector.UI.ViewModels;

namespace Calretec.ProductSelector.UI.Engine.ComponentDownloaders
{
    public interface ILicenceAgreementProcessor
    {
        bool ProcessLicenceAgreement(byte[] zipBytes);
    }
}
