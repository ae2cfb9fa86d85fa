/*
 * Wraps an IPlayerPrefs so that neither the key names nor the values are stored in readable form.
 * Each key is replaced by its Base64 SHA-1 hash. Each value is written as a string: it is
 * optionally scrambled per character with operands derived from the hashed key, then encrypted by
 * Helper under a password made from the hashed key plus this decorator's key. Numeric setters and
 * getters go through the string path, and getters fall back to the default when a key is missing
 * or its text does not parse.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace SYMETRO.SaveX
{
    public class CryptoDecorator : AbstractSaveXDecorator
    {
        /// <summary>
        /// Created lazily on first hash and then shared by every instance.
        /// </summary>
        private static SHA1Managed sha1;

        private readonly string key;
        private readonly bool useXor;


        /// <summary>
        /// Uses a built-in default key with the per-character scramble turned on.
        /// </summary>
        public CryptoDecorator(IPlayerPrefs input) : this(input, "ENCRYPTION_KEY_PLACEHOLDER", true)
        {
        }

        public CryptoDecorator(IPlayerPrefs input, string key, bool xor) : base(input)
        {
            this.key = key;
            this.useXor = xor;
        }


        public static string Sha1Hash(string stringToHash)
        {
            if (sha1 == null)
            {
                sha1 = new SHA1Managed();
            }

            return Convert.ToBase64String(sha1.ComputeHash(Encoding.UTF8.GetBytes(stringToHash)));
        }

        /// <summary>
        /// All lookups go through this hash, so callers keep using plain key names while only the
        /// hashes reach the wrapped store.
        /// </summary>
        private string cryptedKey(string key)
        {
            return Sha1Hash(key);
        }


        public override bool HasKey(string key)
        {
            return input.HasKey(cryptedKey(key));
        }

        public override void DeleteKey(string key)
        {
            input.DeleteKey(cryptedKey(key));
        }

        /// <summary>
        /// Forwards directly, so it clears the whole wrapped store, including entries this
        /// decorator did not write.
        /// </summary>
        public override void DeleteAll()
        {
            input.DeleteAll();
        }


        public override void Save()
        {
            input.Save();
        }


        public override void SetInt(string key, int val)
        {
            SetString(key, val.ToString());
        }

        public override void SetLong(string key, long val)
        {
            SetString(key, val.ToString());
        }

        public override void SetString(string key, string val)
        {
            string c_key = cryptedKey(key);
            string value = val;

            if (useXor)
            {
                int xorOperand = computeXorOperand(c_key);
                int plusOperand = computePlusOperand(xorOperand);

                string xorResult = string.Empty;
                char c;

                foreach (char item in value)
                {
                    // The char cast keeps only the low 16 bits, which still reverses exactly in
                    // GetString. Example with xor 6: plus is 6 & 12 = 4, so 'A' (65) becomes
                    // (65+4)^6 = 67.
                    c = (char) ((item + plusOperand) ^ xorOperand);
                    xorResult += c;
                }

                value = xorResult;
            }

            // Each stored key has its own password: the hash of the hashed key joined with
            // this.key.
            value = Helper.EncryptString(value, encryptionPW(c_key));

            input.SetString(c_key, value);
        }

        private string encryptionPW(string key)
        {
            return Sha1Hash(key + this.key);
        }


        /// <summary>
        /// The sum of every character of the hashed key, plus its first character counted a second
        /// time.
        /// </summary>
        private static int computeXorOperand(string cryptedKey)
        {
            int xor_num = cryptedKey.Sum(c => (int) c);
            xor_num += cryptedKey[0];
            return xor_num;
        }

        /// <summary>
        /// Keeps only the bits that are set both in xor and in xor shifted left by one. For example
        /// 6 gives 6 &amp; 12 = 4, and 5 gives 5 &amp; 10 = 0.
        /// </summary>
        private static int computePlusOperand(int xor)
        {
            return (xor & (xor << 1));
        }


        public override void SetFloat(string key, float val)
        {
            SetString(key, val.ToString());
        }


        /// <summary>
        /// The default is passed through as text. A missing key or unparsable text returns
        /// defaultValue.
        /// </summary>
        public override int GetInt(string key, int defaultValue = 0)
        {
            string str = GetString(key, defaultValue.ToString());
            int value;
            bool success = Int32.TryParse(str, out value);
            return (success == false) ? defaultValue : value;
        }

        public override long GetLong(string key, long defaultValue = 0L)
        {
            string str = GetString(key, defaultValue.ToString());
            long value;
            bool success = Int64.TryParse(str, out value);
            return (success == false) ? defaultValue : value;
        }

        /// <summary>
        /// HasKey checks the hashed key first, so a missing entry returns defaultValue without
        /// decrypting anything.
        /// </summary>
        public override string GetString(string key, string defaultValue = "")
        {
            if (HasKey(key) == false)
            {
                return defaultValue;
            }

            string c_key = cryptedKey(key);
            string decrypted_text = Helper.DecryptString(input.GetString(c_key, defaultValue), encryptionPW(c_key));

            string str = decrypted_text;

            if (useXor)
            {
                int xorOperand = computeXorOperand(c_key);
                int plusOperand = computePlusOperand(xorOperand);

                str = string.Empty;
                char c;

                foreach (char item in decrypted_text)
                {
                    // Undoes the write step in reverse order: xor first, then subtract. For
                    // example 67 with xor 6 and plus 4 gives (6^67)-4 = 65, which is 'A'.
                    c = (char) ((xorOperand ^ item) - plusOperand);
                    str += c;
                }
            }

            return str;
        }

        public override float GetFloat(string key, float defaultValue = 0.0f)
        {
            string str = GetString(key, defaultValue.ToString());
            float value;
            bool success = Single.TryParse(str, out value);
            return (success == false) ? defaultValue : value;
        }
    }
}
