/*
 * Encrypts strings with DES and decrypts them again, using the provider's default CBC mode and
 * PKCS7 padding and one fixed 8-byte key and IV that both methods repeat. Md5Encrypt turns text
 * into bytes with Encoding.Default, encrypts them into memory and returns Base64. Md5Decrypt
 * reverses those steps, so text survives a round trip only when both sides share the same default
 * encoding.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace NorriNor.Helpers
{
    class Md5Helper
    {
        /// <summary>
        /// 字符串加密
        /// </summary>
        /// <param name="strSource">待加密字符串</param>
        public static string Md5Encrypt(string strSource)
        {
            // Null and empty input both give an empty string, so zero bytes are never encrypted.
            if (strSource == null || strSource == "")
            {
                return "";
            }

            //字符串转为数组
            byte[] bufSource = Encoding.Default.GetBytes(strSource);

            // The key and IV must stay byte-for-byte equal to those in Md5Decrypt, or decryption
            // yields wrong text or fails.
            byte[] bufKey = { 0x11, 0x22, 0x33, 0x44, 0x55, 0x66, 0x77, 0x88 };
            byte[] bufIV = { 0x88, 0x77, 0x66, 0x55, 0x44, 0x33, 0x22, 0x11 };

            DESCryptoServiceProvider desCrypto = new DESCryptoServiceProvider();

            desCrypto.Key = bufKey;
            desCrypto.IV = bufIV;

            ICryptoTransform desEncrypt = desCrypto.CreateEncryptor();

            MemoryStream objMemoryStream = new MemoryStream();

            CryptoStream objCryptoStrteam = new CryptoStream(objMemoryStream, desEncrypt, CryptoStreamMode.Write);

            objCryptoStrteam.Write(bufSource, 0, bufSource.Length);
            // FlushFinalBlock writes the padded last block, so without it the output would lack
            // its final block. For example, a 5-byte input pads to 8 bytes and becomes 12 Base64
            // characters, while an 8-byte input gains a whole padding block, giving 16 bytes and
            // 24 characters.
            objCryptoStrteam.FlushFinalBlock();

            // 转换为base64字符串输出
            string strEncrypto = Convert.ToBase64String(objMemoryStream.ToArray());
            return strEncrypto;
        }

        public static string Md5Decrypt(string strSource)
        {
            try
            {
                if (strSource == null || strSource == "")
                {
                    return "";
                }

                // base64字符串转数组
                byte[] bufSource = Convert.FromBase64String(strSource);

                byte[] bufKey = { 0x11, 0x22, 0x33, 0x44, 0x55, 0x66, 0x77, 0x88 };
                byte[] bufIV = { 0x88, 0x77, 0x66, 0x55, 0x44, 0x33, 0x22, 0x11 };

                // 解密服务对象
                DESCryptoServiceProvider desCrypto = new DESCryptoServiceProvider();

                desCrypto.Key = bufKey;
                desCrypto.IV = bufIV;

                // 解密数据的内存流
                MemoryStream objMemoryStream = new MemoryStream(bufSource, 0, bufSource.Length);

                ICryptoTransform des = desCrypto.CreateDecryptor();

                CryptoStream objCryptoStream = new CryptoStream(objMemoryStream, des, CryptoStreamMode.Read);

                // 读取数据
                StreamReader objSteamReader = new StreamReader(objCryptoStream, Encoding.Default);

                // ReadToEnd pulls the ciphertext through the decryptor, which strips the padding,
                // and decodes the result with the same Encoding.Default that Md5Encrypt uses.
                return objSteamReader.ReadToEnd();
            }
            catch (Exception)
            {
                // Bad Base64, a wrong length and failed padding all end here, so an empty result
                // cannot be told apart from an empty input.
                return "";
            }

        }
    }
}
