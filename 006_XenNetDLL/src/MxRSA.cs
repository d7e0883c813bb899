/*
 * Encrypts and decrypts UTF-8 text with RSA through an external `RSAx` class built from a key
 * string and the size 2048, carrying ciphertext as Base64. The three-argument overload builds an
 * XML `RSAKeyValue` public key from separate modulus and exponent strings, then calls the
 * two-argument `RSAEncrypt`.
 */
using System;
using System.Text;
using Newtonsoft.Json.Linq;
using System.Security;
using System.Security.Cryptography;

namespace XenNetDLL
{
    public class MxRSA
    {
        public static string RSAEncrypt(string plainText, string pubKey)
        {
            ArpanTECH.RSAx rsa = new ArpanTECH.RSAx( pubKey, 2048);
            byte[] cipher = rsa.Encrypt(Encoding.UTF8.GetBytes(plainText), true);
            string cipher64 = System.Convert.ToBase64String(cipher);
            return cipher64;
        }

        public static string RSADecrypt(string cipherText, string priKey)
        {
            ArpanTECH.RSAx rsa = new ArpanTECH.RSAx(priKey, 2048);
            // `Convert.FromBase64String` throws `FormatException` if `cipherText` is not valid
            // Base64.
            byte[] cipher = System.Convert.FromBase64String(cipherText);
            byte[] plain = rsa.Decrypt(cipher, true, true);
            string plainText = Encoding.UTF8.GetString(plain);
            return plainText;
        }

        public static string RSAEncrypt(string user_login_info, string modulus, string exponent)
        {            
            // Modulus and exponent are inserted verbatim, with no escaping or checks.
            string pubkey = String.Format("<RSAKeyValue><Modulus>{0}</Modulus><Exponent>{1}</Exponent></RSAKeyValue>", modulus, exponent);
            return RSAEncrypt(user_login_info, pubkey);
        }
    }
}
