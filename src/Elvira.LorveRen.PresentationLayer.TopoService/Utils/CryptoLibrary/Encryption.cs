/*
 * Encrypts and decrypts strings with Windows DPAPI in machine scope. Plaintext is UTF-8 encoded,
 * protected and returned as Base64, and Decrypt reverses these steps. Output can only be
 * unprotected on the machine that produced it.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Elvira.LorveRen.PresentationLayer.TopoService.Utils.CryptoLibrary
{
    public static class Encryption
    {
        private static readonly byte[] AdditionalEntropy = {0, 0, 0, 0, 0, 0, 0, 0, 0};

        public static string Encrypt(string plainText)
        {
            // An empty string is rejected like null, so "" cannot be round-tripped.
            if (String.IsNullOrEmpty(plainText))
                throw new ArgumentNullException("plainText");
            byte[] encryptedData = ProtectedData.Protect(Encoding.UTF8.GetBytes(plainText),
                AdditionalEntropy, DataProtectionScope.LocalMachine);
            return Convert.ToBase64String(encryptedData);
        }

        public static string Decrypt(string ciphertext)
        {
            if (String.IsNullOrEmpty(ciphertext))
                throw new ArgumentNullException("ciphertext");
            // Input that is not valid Base64 makes Convert throw a FormatException before DPAPI is
            // called.
            byte[] clearTextData = ProtectedData.Unprotect(Convert.FromBase64String(ciphertext),
                AdditionalEntropy, DataProtectionScope.LocalMachine);
            return Encoding.UTF8.GetString(clearTextData);
        }
    }
}
