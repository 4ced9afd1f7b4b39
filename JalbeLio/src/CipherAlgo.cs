/*
 * Encrypts and decrypts strings with Rijndael in CBC mode. The key comes from a passphrase and
 * salt through PasswordDeriveBytes. Both methods derive the key and IV in the same way, so Decrypt
 * only recovers text that Encrypt produced with the same passPhrase, saltValue, hashAlgorithm,
 * passwordIterations, initVector and keySize. Encrypt goes from UTF-8 text to Base64 ciphertext,
 * and Decrypt reverses that path. Nothing is kept between calls.
 */
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;
namespace JalbeLio
{
    class CipherAlgo
    {
        #region Publics

        public static string Encrypt(string plainText,
                                          string passPhrase,
                                          string saltValue,
                                          string hashAlgorithm,
                                          int passwordIterations,
                                          string initVector,
                                          int keySize)
        {
            // The IV is the ASCII bytes of initVector, and it must be 16 bytes to match Rijndael's
            // default 128-bit block, or CreateEncryptor rejects it.
            byte[] InitVectorByteArray = Encoding.ASCII.GetBytes(initVector);
            byte[] SaltValueByteArray = Encoding.ASCII.GetBytes(saltValue);
            byte[] PlainTextByteArray = Encoding.UTF8.GetBytes(plainText);
            PasswordDeriveBytes password = new PasswordDeriveBytes(
                                                                passPhrase,
                                                                SaltValueByteArray,
                                                                hashAlgorithm,
                                                                passwordIterations);
            // keySize is in bits, so 256 yields 32 key bytes; it has to be a size Rijndael
            // accepts, such as 128, 192 or 256.
            byte[] keyBytes = password.GetBytes(keySize / 8);
            RijndaelManaged symmetricKey = new RijndaelManaged();
            symmetricKey.Mode = CipherMode.CBC;
            ICryptoTransform encryptor = symmetricKey.CreateEncryptor(keyBytes, InitVectorByteArray);
            MemoryStream memoryStream = new MemoryStream();
            CryptoStream cryptoStream = new CryptoStream(memoryStream,
            encryptor,
            CryptoStreamMode.Write);

            cryptoStream.Write(PlainTextByteArray, 0, PlainTextByteArray.Length);
            // FlushFinalBlock pads and writes the last block (PKCS7 by default), so 5 plaintext
            // bytes become 16 ciphertext bytes; without it ToArray would miss that block.
            cryptoStream.FlushFinalBlock();
            // Convert our encrypted data from a memory stream into a byte array.
            byte[] CipherTextByteArray = memoryStream.ToArray();

            // Close both streams.
            memoryStream.Close();
            cryptoStream.Close();
            // Convert encrypted data into a base64-encoded string.

            string cipherText = Convert.ToBase64String(CipherTextByteArray);
            return cipherText;

        }

        public static string Decrypt(string cipherText,
                                           string passPhrase,
                                           string saltValue,
                                           string hashAlgorithm,
                                           int passwordIterations,
                                           string initVector,
                                           int keySize)
        {
            byte[] InitVectorByteArray = Encoding.ASCII.GetBytes(initVector);
            byte[] SaltValueByteArray = Encoding.ASCII.GetBytes(saltValue);
            // Input that is not valid Base64 throws FormatException here, before any decryption.
            byte[] CipherTextByteArray = Convert.FromBase64String(cipherText);
            PasswordDeriveBytes password = new PasswordDeriveBytes(passPhrase,
                                                                SaltValueByteArray,
                                                                hashAlgorithm,
                                                                passwordIterations);
            // A fresh PasswordDeriveBytes with identical inputs returns the same first bytes as in
            // Encrypt, which is what makes the keys match.
            byte[] keyBytes = password.GetBytes(keySize / 8);
            using RijndaelManaged symmetricKey = new RijndaelManaged();
            symmetricKey.Mode = CipherMode.CBC;
            using ICryptoTransform decryptor = symmetricKey.CreateDecryptor(keyBytes, InitVectorByteArray);
            using MemoryStream memoryStream = new MemoryStream(CipherTextByteArray);
            using CryptoStream cryptoStream = new CryptoStream(memoryStream,
            decryptor,
            CryptoStreamMode.Read);
            // Padding only removes bytes, so the plaintext is never longer than the ciphertext and
            // this buffer always suffices.
            byte[] PlainTextByteArray = new byte[CipherTextByteArray.Length];
            // A read may return less than is asked for, so it is repeated until the stream ends.
            int DecryptedByteCount = 0, BytesRead;
            // A wrong key or IV usually fails the padding check on the last block and throws
            // CryptographicException during these reads.
            while ((BytesRead = cryptoStream.Read(PlainTextByteArray,
            DecryptedByteCount,
            PlainTextByteArray.Length - DecryptedByteCount)) > 0)
                DecryptedByteCount += BytesRead;
            memoryStream.Close();
            cryptoStream.Close();
            // Only the DecryptedByteCount bytes actually produced are decoded, so the unused tail
            // of the buffer is ignored.
            string plainText = Encoding.UTF8.GetString(PlainTextByteArray,
            0,
            DecryptedByteCount);
            return plainText;

        }
        #endregion
    }
}
