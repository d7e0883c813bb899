// Stand-in for the outside ArpanTECH RSAx library (not served by any registry): the members that
// 006's MxRSA calls, doing real RSA through System.Security.Cryptography.
using System.Security.Cryptography;

namespace ArpanTECH
{
    public class RSAx
    {
        readonly RSACryptoServiceProvider rsa;

        /// <summary>Key from its XML form (RSAKeyValue); keySize in bits.</summary>
        public RSAx(string xmlKey, int keySize)
        {
            rsa = new RSACryptoServiceProvider(keySize);
            rsa.FromXmlString(xmlKey);
        }

        /// <summary>Encrypts with the public key; OAEP padding when fOAEP is true, else PKCS#1 v1.5.</summary>
        public byte[] Encrypt(byte[] message, bool fOAEP)
        {
            return rsa.Encrypt(message, fOAEP);
        }

        /// <summary>Decrypts with the private key; OAEP padding when fOAEP is true, else PKCS#1 v1.5.</summary>
        public byte[] Decrypt(byte[] message, bool usePrivate, bool fOAEP)
        {
            if (!usePrivate)
                throw new CryptographicException("RSAx: decryption needs the private key");
            return rsa.Decrypt(message, fOAEP);
        }
    }
}
