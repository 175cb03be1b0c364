/*
 * Turns strings into uppercase hex DES ciphertext and back, using ECB mode, PKCS7 padding and one
 * static key. Encrypt encodes the text as UTF-8, encrypts it and hex-encodes the bytes. UnEncrypt
 * parses the hex pairs back to bytes, decrypts them and decodes UTF-8. Both directions need the
 * same key string. Encryption failures are logged and turned into null, while decryption failures
 * reach the caller as exceptions.
 */
namespace RendaLia.Helpers
{
    using System;
    using System.Security.Cryptography;
    using System.Text;
    using MToolkit.Log;
    using System.IO;

    public class DesEncryptHelper
    {
        /// <summary>
        /// Its UTF-8 bytes become the DES key, so it must encode to exactly 8 bytes or setting Key
        /// throws.
        /// </summary>
        private static string encryptKey = "CHANGEME";

        public static string Encrypt(string pToEncrypt)
        {
            string result = Encrypt(pToEncrypt, encryptKey);
            return result;
        }

        public static string UnEncrypt(string unEncrypt)
        {
            DESCryptoServiceProvider provider = new DESCryptoServiceProvider();
            provider.Mode = CipherMode.ECB;
            provider.Padding = PaddingMode.PKCS7;
            // Two hex characters make one byte, for example "0AFF" becomes {0x0A, 0xFF}. An odd
            // trailing character is dropped because the length is halved with integer division. A
            // pair that is not hex throws FormatException.
            byte[] bytes = new byte[unEncrypt.Length / 2];
            for (int x = 0; x < unEncrypt.Length / 2; x++)
            {
                int intVal = Convert.ToInt32(unEncrypt.Substring(x * 2, 2), 16);
                bytes[x] = ((byte)intVal);
            }

            provider.Key = (System.Text.Encoding.UTF8.GetBytes(encryptKey));
            provider.IV = (System.Text.Encoding.UTF8.GetBytes(encryptKey));

            MemoryStream mStream = new MemoryStream();
            CryptoStream cStream = new CryptoStream(mStream, provider.CreateDecryptor(), CryptoStreamMode.Write);
            cStream.Write(bytes, 0, bytes.Length);
            // Completes the last block and strips the PKCS7 padding. A wrong key or damaged input
            // throws CryptographicException here.
            cStream.FlushFinalBlock();

            return Encoding.UTF8.GetString(mStream.ToArray());
        }

        /// <summary>
        /// Any exception, such as a key of the wrong length or null input, is logged and the method
        /// returns null instead of throwing.
        /// </summary>
        private static string Encrypt(string pToEncrypt, string sKey)
        {
            try
            {
                using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
                {
                    des.Mode = CipherMode.ECB;
                    des.Padding = PaddingMode.PKCS7;

                    byte[] inputByteArray = Encoding.UTF8.GetBytes(pToEncrypt);//用于加密的字符串转换为字节
                    des.Key = Encoding.UTF8.GetBytes(sKey);//设置密钥
                    des.IV = Encoding.UTF8.GetBytes(sKey);//设置初始化向量
                    MemoryStream ms = new MemoryStream();//创建一个内存流

                    using (CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        cs.Write(inputByteArray, 0, inputByteArray.Length);
                        cs.FlushFinalBlock();
                        cs.Close();
                    }

                    // Read after the CryptoStream is flushed and closed, so the final padded block
                    // is included. The ciphertext is a multiple of 8 bytes, so the hex string is a
                    // multiple of 16 characters.
                    string str = ToHexString(ms.ToArray());
                    ms.Close();

                    return str;
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex);
            }

            return null;
        }
        private static string ToHexString(byte[] bytes)
        {
            string hexString = string.Empty;
            if (bytes != null||bytes.Length<=0)
            {
                foreach (byte b in bytes)
                {
                    // X2 gives two uppercase hex digits per byte with a leading zero, so 10
                    // becomes "0A".
                    hexString += string.Format("{0:X2}", b);
                }
            }

            return hexString;
        }
    }
}
