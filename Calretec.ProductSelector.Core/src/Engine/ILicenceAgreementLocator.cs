/*
 * Contract that tries to pull licence agreement bytes out of zip bytes.
 */
namespace Calretec.ProductSelector.Core.Engine;

public interface ILicenceAgreementLocator
{
    bool TryGetLicenceAgreement(byte[] zipBytes, out byte[] bytes);
}
