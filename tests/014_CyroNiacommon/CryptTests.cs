/*
 * Checks the Crypt key setup end to end. Each test initialises Crypt's static state from a freshly
 * generated certificate and keystore, then encrypts along one path and decrypts along another.
 * Card numbers go through IsoCard's encrypt, hash and decrypt calls, raw RSA-OAEP data is made
 * with BouncyCastle and decrypted by Crypt, and FileEncryption stores files beside an index file
 * and reads them back.
 */
using System;
using System.IO;
using System.Text;
using CyroNia.common.card;
using CyroNia.common.crypt;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.X509.Extension;
using Xunit;

namespace GripsNow.Tests.Common
{
    /// <summary>
    /// Makes a fresh RSA key and a certificate for it, keeps the private key in a local keystore
    /// directory under the key's name (the certificate's subject key id) and initialises Crypt
    /// with both, by paths relative to the program directory or absolute.
    /// </summary>
    public class CryptTests : IDisposable
    {
        /// <summary>
        /// Static, so one lock spans every test instance, because Crypt.initLocalKeys changes state
        /// that is reached through static calls.
        /// </summary>
        private static readonly object sync = new object();
        /// <summary>
        /// Each test gets its own directory, because xUnit builds a new instance for every test and
        /// Dispose removes that directory afterwards.
        /// </summary>
        private readonly string dir = "crypttest-" + Guid.NewGuid().ToString("N");
        /// <summary>
        /// Kept so that a test can encrypt with the public half outside Crypt.
        /// </summary>
        private readonly AsymmetricCipherKeyPair keys;

        public CryptTests()
        {
            string baseDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, dir);
            Directory.CreateDirectory(Path.Combine(baseDir, "keys"));

            RsaKeyPairGenerator generator = new RsaKeyPairGenerator();
            generator.Init(new KeyGenerationParameters(new SecureRandom(), 2048));
            keys = generator.GenerateKeyPair();

            X509V3CertificateGenerator certGen = new X509V3CertificateGenerator();
            // Issuer and subject are the same and the certificate is signed with its own key, so
            // no other authority is involved; its validity spans a day on either side of now.
            certGen.SetSerialNumber(BigInteger.One);
            certGen.SetIssuerDN(new X509Name("CN=crypt test"));
            certGen.SetSubjectDN(new X509Name("CN=crypt test"));
            certGen.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            certGen.SetNotAfter(DateTime.UtcNow.AddDays(1));
            certGen.SetPublicKey(keys.Public);
            // The subject key identifier gives the certificate the key name under which the
            // private key file is written below.
            certGen.AddExtension(X509Extensions.SubjectKeyIdentifier, false, new SubjectKeyIdentifierStructure(keys.Public));
            X509Certificate cert = certGen.Generate(new Asn1SignatureFactory("SHA256WithRSA", keys.Private));

            WritePem(Path.Combine(baseDir, "test.crt"), cert);
            WritePem(Path.Combine(baseDir, "keys", Crypt.getSKID(cert) + ".pem"), keys.Private);
        }

        public void Dispose()
        {
            Directory.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, dir), true);
        }

        private static void WritePem(string file, object pem)
        {
            using (StreamWriter writer = new StreamWriter(file))
            {
                // The using block flushes and closes the writer, so the file is complete before
                // Crypt reads it.
                new PemWriter(writer).WriteObject(pem);
            }
        }

        [Fact]
        public void CardNumberEncryptedWithTheCertificateDecryptsWithTheLocalKey()
        {
            lock (sync)
            {
                Crypt.initLocalKeys(dir + "/test.crt", dir + "/keys");
                IsoCard card = new IsoCard(4111111111111111L);

                // Decryption gets only the key name, the ciphertext and the hash from the first
                // card, so the number comes back through the local private key.
                IsoCard decrypted = IsoCard.decrypt(card.getSKID(), card.getEncryptedValue(), card.getHash());

                Assert.Equal(4111111111111111L, decrypted.getCardNumber());
                Assert.Equal(card.getHash(), decrypted.getHash());
            }
        }

        [Fact]
        public void OaepDataDecryptsWithTheLocalKey()
        {
            lock (sync)
            {
                string baseDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, dir);
                Crypt.initLocalKeys(Path.Combine(baseDir, "test.crt"), Path.Combine(baseDir, "keys"));
                IBufferedCipher cipher = CipherUtilities.GetCipher("RSA/ECB/OAEPPadding");
                cipher.Init(true, keys.Public);
                byte[] secret = Encoding.ASCII.GetBytes("aes key material");

                // The key name is read back from the certificate Crypt loaded, which matches the
                // file name used in the constructor.
                byte[] plain = Crypt.getCrypt().decryptRsaOaep(cipher.DoFinal(secret), Crypt.getSKID(Crypt.getCrypt().getCertificate()));

                Assert.Equal(secret, plain);
            }
        }

        [Fact]
        public void FilesAreStoredAesEncryptedAndReadBack()
        {
            lock (sync)
            {
                Crypt.initLocalKeys(dir + "/test.crt", dir + "/keys");
                FileInfo index = new FileInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, dir, "files.rsa"));
                byte[] data = Encoding.UTF8.GetBytes("scanned receipt");

                new FileEncryption(index).addFile("receipt.txt", data);

                // The stored file differs from the input, and a second FileEncryption on the same
                // index still decrypts it, so reading back does not depend on the first instance.
                Assert.NotEqual(data, File.ReadAllBytes(Path.Combine(index.DirectoryName, "receipt.txt.aes")));
                Assert.Equal(data, new FileEncryption(new FileInfo(index.FullName)).decryptFile("receipt.txt"));
            }
        }

        [Fact]
        public void UnknownKeyNameFails()
        {
            lock (sync)
            {
                Crypt.initLocalKeys(dir + "/test.crt", dir + "/keys");
                IsoCard card = new IsoCard(4111111111111111L);

                // No key file exists under this name, so decryption throws instead of returning a
                // card.
                Assert.Throws<CryptException>(() => IsoCard.decrypt("0011", card.getEncryptedValue(), card.getHash()));
            }
        }
    }
}
