using System;
using System.Security.Cryptography;
using System.Threading.Tasks;

namespace LanriLin.Communication.RelayClient
{
    /// <summary>
    /// AES-128 in counter mode (NIST SP 800-38A) keyed with Constants.Secret. Each message gets a
    /// random 16-byte initial counter block written in front of it, so a message grows by 16 bytes
    /// and otherwise keeps its length; decrypting a read that holds more than one message yields the
    /// first one intact.
    /// </summary>
    internal static class Encrypt
    {
        private const int BlockLength = 16;

        internal static Task<Memory<byte>> EncryptAsync(Memory<byte> data)
        {
            var result = new byte[BlockLength + data.Length];
            RandomNumberGenerator.Fill(result.AsSpan(0, BlockLength));
            Transform(result.AsSpan(0, BlockLength), data.Span, result.AsSpan(BlockLength));
            return Task.FromResult(result.AsMemory());
        }

        /// <summary>
        /// Anything shorter than the counter block decrypts to nothing.
        /// </summary>
        internal static Task<Memory<byte>> DecryptAsync(Memory<byte> data)
        {
            if (data.Length < BlockLength)
            {
                return Task.FromResult(Memory<byte>.Empty);
            }
            var result = new byte[data.Length - BlockLength];
            Transform(data.Span.Slice(0, BlockLength), data.Span.Slice(BlockLength), result);
            return Task.FromResult(result.AsMemory());
        }

        private static void Transform(ReadOnlySpan<byte> initialCounter, ReadOnlySpan<byte> input, Span<byte> output)
        {
            using (var aes = Aes.Create())
            {
                aes.Key = Constants.Secret;
                aes.Mode = CipherMode.ECB;
                aes.Padding = PaddingMode.None;
                using (var encryptor = aes.CreateEncryptor())
                {
                    var counter = initialCounter.ToArray();
                    var keyStream = new byte[BlockLength];
                    for (int i = 0; i < input.Length; i += BlockLength)
                    {
                        encryptor.TransformBlock(counter, 0, BlockLength, keyStream, 0);
                        for (int j = 0; j < BlockLength && i + j < input.Length; j++)
                        {
                            output[i + j] = (byte)(input[i + j] ^ keyStream[j]);
                        }
                        // The counter block is one big-endian number, incremented per block.
                        for (int k = BlockLength - 1; k >= 0 && ++counter[k] == 0; k--)
                        {
                        }
                    }
                }
            }
        }
    }
}
