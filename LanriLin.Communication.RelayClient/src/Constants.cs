namespace LanriLin.Communication.RelayClient
{
    internal static class Constants
    {
        /// <summary>
        /// The 16-byte secret shared by the relay server and its clients: it enters both challenge
        /// hashes and is the key of Encrypt.
        /// </summary>
        internal static readonly byte[] Secret =
        {
            0x08, 0x4F, 0x77, 0xE0, 0x7A, 0xCE, 0xCF, 0x57, 0x34, 0x44, 0x10, 0x80, 0x24, 0x2A, 0x79, 0xBE
        };
    }
}
