/*
 * Hashing contract: SHA-1 over raw bytes, and SHA-256 from a string to a string.
 */
namespace API.Mobile.CT3
{
    public interface IAlgorithmProvider
    {
        byte[] CalculateSHA1Hash(byte[] buffer);
        string CalculateSHA256Hash(string buffer);
    }
}
