using System;
using System.Security.Cryptography;
using System.Text;

namespace DalriRia.UtilityClasses
{
    /// <summary>
    /// AES encryption of the data the web pages receive in their links (session data of My Account, ...)
    /// </summary>
    public class Encryption
    {
        static readonly byte[] Key = Encoding.ASCII.GetBytes("Dalr1R1aPok3rK3y#2019MobileApp!!");
        static readonly byte[] IV = Encoding.ASCII.GetBytes("Dalr1R1aM0bileIV");

        /// <summary>
        /// Encrypts the text with AES (CBC, PKCS7); the result is base64, escaped for a URL
        /// </summary>
        public string Encrypt(string PlainText)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = Key;
                byte[] plain = Encoding.UTF8.GetBytes(PlainText ?? string.Empty);
                byte[] cipher = aes.EncryptCbc(plain, IV, PaddingMode.PKCS7);
                return Uri.EscapeDataString(Convert.ToBase64String(cipher));
            }
        }
    }
}
