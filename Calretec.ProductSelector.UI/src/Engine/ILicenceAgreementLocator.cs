/*
 * Contract for getting licence agreement content from zip bytes; LicenceAgreementProcessor treats
 * null or empty as no agreement.
 */
namespace Calretec.ProductSelector.UI.Engine
{
    public interface ILicenceAgreementLocator
    {
        byte[] GetLicenceAgreement(byte[] zipBytes);
    }
}
