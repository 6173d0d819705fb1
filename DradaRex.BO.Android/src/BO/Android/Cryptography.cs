/*
 * Encrypts strings with AES into Base64 text and reverses it, with both methods sharing one lazily
 * built AesManaged. The key and IV come from Rfc2898DeriveBytes over the device's machine name and
 * a fixed salt. A given machine name therefore always yields the same key, and text encrypted
 * under one name will not decrypt correctly under another. Any failure in either direction returns
 * null instead of throwing.
 */
using DradaRex.BO;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace DradaRex.BO.Android
{
    public class Cryptography : ICryptography
    {
        /// <summary>
        /// CreateAesManaged builds this on first use, and both methods reuse it after that.
        /// </summary>
        private AesManaged _aes;
        void CreateAesManaged()
        {
            if (_aes == null)
            {
                string[] components = { "00000000", "0000", "0000", "0000", "000000000000" };
                byte[] salt = System.Text.Encoding.UTF8.GetBytes("{" + string.Join("-", components) + "}");
                Rfc2898DeriveBytes rfc = new Rfc2898DeriveBytes(System.Environment.MachineName, salt);
                _aes = new AesManaged { BlockSize = 128, KeySize = 256 };
                // The key is drawn before the IV from the same derived byte stream: 256/8 = 32 key
                // bytes, then 128/8 = 16 IV bytes. Swapping these two calls changes both values
                // and breaks decryption of earlier output.
                _aes.Key = rfc.GetBytes(_aes.KeySize / 8);
                _aes.IV = rfc.GetBytes(_aes.BlockSize / 8);
            }
        }
        public string EncryptToBase64(string value)
        {
            try
            {
                CreateAesManaged();
                ICryptoTransform encryptor = _aes.CreateEncryptor();
                using (MemoryStream ms = new MemoryStream())
                {
                    using (CryptoStream cryptoStream = new CryptoStream(ms, encryptor, CryptoStreamMode.Write))
                    {
                        // Convert string to you encrypted data.
                        byte[] data = System.Text.Encoding.UTF8.GetBytes(value);
                        cryptoStream.Write(data, 0, data.Length);
                        cryptoStream.Flush();
                        cryptoStream.Close(); // Note: is important because the padding is added when the stream is close.
                        // ToArray still works on the MemoryStream after the CryptoStream has
                        // closed it.
                        return Convert.ToBase64String(ms.ToArray());
                    }
                }
            }
            catch
            {
                // A null value, for example, makes GetBytes throw and ends here.
                return null;
            }
        }
        public string DecryptFromBase64(string value)
        {
            try
            {
                CreateAesManaged();
                ICryptoTransform decryptor = _aes.CreateDecryptor();
                using (MemoryStream ms = new MemoryStream())
                {
                    using (CryptoStream cryptoStream = new CryptoStream(ms, decryptor, CryptoStreamMode.Write))
                    {

                        // Text that is not valid Base64 throws here, and ciphertext whose padding
                        // does not check out throws on Close; both end in the null return.
                        byte[] data = System.Convert.FromBase64String(value);
                        cryptoStream.Write(data, 0, data.Length);
                        cryptoStream.Flush();
                        cryptoStream.Close();
                        return Encoding.UTF8.GetString(ms.ToArray());
                    }
                }
            }
            catch
            {
                return null;
            }
        }
    }
}
