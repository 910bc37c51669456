/*
 * Contract that handles the licence agreement inside zip bytes and yields a bool.
 */
namespace Calretec.ProductSelector.Core.Engine;

public interface ILicenceAgreementProcessor
{
    Task<bool> ProcessLicenceAgreementAsync(
        byte[] zipBytes);
}
