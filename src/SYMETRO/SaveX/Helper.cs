using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace SYMETRO.SaveX
{
    /// <summary>
    /// Encrypts strings with Rijndael (AES) keyed from a password, caching one algorithm object per
    /// password.
    /// </summary>
    internal static class Helper
    {
        private static Dictionary<string, SymmetricAlgorithm> rijndaelDict;

        // Encrypt a byte array into a byte array using the given algorithm 
        private static byte[] EncryptString(byte[] clearText, SymmetricAlgorithm alg)
        {
            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, alg.CreateEncryptor(), CryptoStreamMode.Write);
            cs.Write(clearText, 0, clearText.Length);
            cs.Close();
            byte[] encryptedData = ms.ToArray();
            return encryptedData;
        }

        // Encrypt a string into a string using a password 
        public static string EncryptString(string clearText, string Password)
        {
            SymmetricAlgorithm alg = getRijndaelForKey(Password);

            // First we need to turn the input string into a byte array. 
            UnicodeEncoding UE = new UnicodeEncoding();
            // UnicodeEncoding is UTF-16, so DecryptString must decode with the same encoding.
            byte[] clearBytes = UE.GetBytes(clearText);

            byte[] encryptedData = EncryptString(clearBytes, alg);

            // Now we need to turn the resulting byte array into a string. 
            // A common mistake would be to use an Encoding class for that. 
            // It does not work, because not all byte values can be 
            // represented by characters. 
            // We are going to be using Base64 encoding that is designed 
            // exactly for what we are trying to do. 
            return Convert.ToBase64String(encryptedData);
        }

        // Decrypt bytes into bytes using the given algorithm 
        private static byte[] DecryptString(byte[] cipherData, SymmetricAlgorithm alg)
        {
            // Create a memory stream. 
            MemoryStream ms = new MemoryStream();

            // Decryption also writes through the stream; Close flushes the final block and removes
            // the padding, and throws when the data or key is wrong.
            CryptoStream cs = new CryptoStream(ms, alg.CreateDecryptor(), CryptoStreamMode.Write);
            cs.Write(cipherData, 0, cipherData.Length);
            cs.Close();
            byte[] decryptedData = ms.ToArray();
            return decryptedData;
        }

        // Decrypt a string into a string using a password 
        public static string DecryptString(string cipherText, string Password)
        {
            // Redundant with getRijndaelForKey, which sets up the cache itself.
            if (rijndaelDict == null)
            {
                rijndaelDict = new Dictionary<string, SymmetricAlgorithm>();
            }

            byte[] cipherBytes = Convert.FromBase64String(cipherText);
            SymmetricAlgorithm alg = getRijndaelForKey(Password);

            byte[] decryptedData = DecryptString(cipherBytes, alg);

            UnicodeEncoding UE = new UnicodeEncoding();
            return UE.GetString(decryptedData, 0, decryptedData.Length);
        }

        private static SymmetricAlgorithm getRijndaelForKey(string key)
        {
            if (rijndaelDict == null)
            {
                rijndaelDict = new Dictionary<string, SymmetricAlgorithm>();
            }

            SymmetricAlgorithm val;
            if (rijndaelDict.ContainsKey(key))
            {
                val = rijndaelDict[key];
            }
            else
            {
                // A fixed salt, so the same password always derives the same key and IV, which is
                // what lets stored values be decrypted again.
                byte[] Salt = Encoding.UTF8.GetBytes("SALT_PLACEHOLDER");
                Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes(key, Salt);
                SymmetricAlgorithm symm = Rijndael.Create();

                // A 32-byte key selects 256-bit AES; the 16-byte IV comes from the same
                // derivation, so it is also fixed per password.
                symm.Key = pdb.GetBytes(32);
                symm.IV = pdb.GetBytes(16);

                // Entries are never removed, so the cache grows by one for each distinct password.
                rijndaelDict.Add(key, symm);

                val = symm;
            }

            return val;
        }
    }
}
