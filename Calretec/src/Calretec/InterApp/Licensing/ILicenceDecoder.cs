/*
 * Declares the contract for turning an encoded string into a Licence.
 */
namespace Calretec.InterApp.Licensing
{
    public interface ILicenceDecoder
    {
        Licence Decode(string encoded);
    }
}
