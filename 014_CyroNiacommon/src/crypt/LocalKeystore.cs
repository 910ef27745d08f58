/*
 * Decrypts RSA data with private keys read from PEM files in one directory. Each decrypt call
 * builds a fresh BouncyCastle cipher for the requested padding and initialises it with the named
 * key. getPrivateKey loads a key file on first use and keeps the parsed key in a dictionary for
 * later calls. Lookups and loads share one lock, so concurrent callers load each file once, while
 * the cipher work runs outside the lock.
 */
using System.Collections.Generic;
using System.IO;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Security;

namespace CyroNia.common.crypt
{
    /// <summary>
    /// Private RSA keys kept in a local directory, one PEM file per key named "&lt;key name&gt;.pem",
    /// where the key name is the SKID of the matching certificate.
    /// </summary>
    internal class LocalKeystore
    {
        private readonly string keystoreDir;
        private readonly Dictionary<string, AsymmetricKeyParameter> keys = new Dictionary<string, AsymmetricKeyParameter>();

        /// <summary>
        /// The directory is checked only here; key files are looked up when first needed.
        /// </summary>
        public LocalKeystore(string keystoreDir)
        {
            if (!Directory.Exists(keystoreDir))
            {
                throw new CryptException("keystore directory not found: " + keystoreDir);
            }
            this.keystoreDir = keystoreDir;
        }

        /// <summary>
        /// PKCS#1 v1.5 padding; enc must fit in one RSA block of the key's size.
        /// </summary>
        public byte[] decryptRSA(string key, byte[] enc)
        {
            return decrypt("RSA/ECB/PKCS1Padding", key, enc);
        }

        public byte[] decryptRSAOaep(string key, byte[] enc)
        {
            // Same as decryptRSA, but with OAEP padding.
            return decrypt("RSA/ECB/OAEPPadding", key, enc);
        }

        private byte[] decrypt(string algorithm, string key, byte[] enc)
        {
            IBufferedCipher cipher = CipherUtilities.GetCipher(algorithm);
            // false selects decryption.
            cipher.Init(false, getPrivateKey(key));
            return cipher.DoFinal(enc);
        }

        private AsymmetricKeyParameter getPrivateKey(string key)
        {
            lock (keys)
            {
                AsymmetricKeyParameter privateKey;
                if (keys.TryGetValue(key, out privateKey))
                {
                    return privateKey;
                }

                // The key name becomes the file name, with ".pem" appended.
                string keyFile = Path.Combine(keystoreDir, key + ".pem");
                if (!File.Exists(keyFile))
                {
                    throw new CryptException("no private key for " + key);
                }
                object pem;
                using (TextReader reader = File.OpenText(keyFile))
                {
                    pem = new PemReader(reader).ReadObject();
                }
                // "RSA PRIVATE KEY" gives a key pair, "PRIVATE KEY" (PKCS#8) the private key alone.
                privateKey = pem is AsymmetricCipherKeyPair ? ((AsymmetricCipherKeyPair)pem).Private : pem as AsymmetricKeyParameter;
                // Rejects files that hold only a public key or a certificate. Failures are not
                // cached, so the next call reads the file again.
                if (privateKey == null || !privateKey.IsPrivate)
                {
                    throw new CryptException("no private key in " + keyFile);
                }
                // Kept for the lifetime of this instance, so a key file changed later is not
                // re-read.
                keys.Add(key, privateKey);
                return privateKey;
            }
        }
    }
}
