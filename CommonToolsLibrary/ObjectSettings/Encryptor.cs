using System;
using System.Text;

using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Paddings;
using Org.BouncyCastle.Crypto.Parameters;

namespace CommonToolsLibrary.ObjectSettings
{
    /// <summary>
    /// Encrypts and decrypts texts with the block cipher TBlockCipher in CBC mode with PKCS7
    /// padding. The given key and IV bytes may have any length: the cipher key and IV are derived
    /// from them with TDigest. The IV is fixed per instance, so one input always gives the same
    /// output (settings files compare encrypted texts). The result is base64 text.
    /// </summary>
    public class Encryptor<TBlockCipher, TDigest>
        where TBlockCipher : IBlockCipher, new()
        where TDigest : IDigest, new()
    {
        private readonly Encoding encoding;
        private readonly byte[] key;
        private readonly byte[] iv;

        public Encryptor(Encoding encoding, byte[] key, byte[] iv)
        {
            this.encoding = encoding;
            int digestSize = new TDigest().GetDigestSize();
            // 128, 192 or 256 bits, as many as one digest gives
            this.key = Derive(key, digestSize >= 32 ? 32 : digestSize >= 24 ? 24 : 16);
            this.iv = Derive(iv, new TBlockCipher().GetBlockSize());
        }

        public string Encrypt(string plain)
        {
            return Convert.ToBase64String(Process(true, encoding.GetBytes(plain)));
        }

        public string Decrypt(string cipher)
        {
            return encoding.GetString(Process(false, Convert.FromBase64String(cipher)));
        }

        private byte[] Process(bool forEncryption, byte[] input)
        {
            var cipher = new PaddedBufferedBlockCipher(new CbcBlockCipher(new TBlockCipher()), new Pkcs7Padding());
            cipher.Init(forEncryption, new ParametersWithIV(new KeyParameter(key), iv));
            return cipher.DoFinal(input);
        }

        /// <summary>
        /// Hashes the input, and hashes the hash again while more bytes are needed.
        /// </summary>
        private static byte[] Derive(byte[] input, int length)
        {
            IDigest digest = new TDigest();
            byte[] result = new byte[length];
            byte[] block = input;
            for (int done = 0; done < length; done += block.Length)
            {
                digest.BlockUpdate(block, 0, block.Length);
                block = new byte[digest.GetDigestSize()];
                digest.DoFinal(block, 0);
                Array.Copy(block, 0, result, done, Math.Min(block.Length, length - done));
            }
            return result;
        }
    }
}
