/*
 * Checks two helpers: an RSA round trip with a freshly made 2048-bit key pair, and the SHA-256
 * hash of "abc" against its well-known digest in lowercase hex.
 */
using System.Security.Cryptography;
using XenNetDLL;
using Xunit;

namespace Tests
{
    public class XenNetDLLTests
    {
        [Fact]
        public void MxRSA_EncryptThenDecrypt_WithMadeKeyPair()
        {
            using (var rsa = new RSACryptoServiceProvider(2048))
            {
                // ToXmlString(false) exports only the public key; decryption gets the full pair
                // from ToXmlString(true).
                string cipher = MxRSA.RSAEncrypt("user@example.com|secret", rsa.ToXmlString(false));
                Assert.NotEqual("user@example.com|secret", cipher);
                Assert.Equal("user@example.com|secret", MxRSA.RSADecrypt(cipher, rsa.ToXmlString(true)));
            }
        }

        [Fact]
        public void License_Sha256_KnownDigest()
        {
            Assert.Equal("ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad", License.sha256("abc"));
        }
    }
}
