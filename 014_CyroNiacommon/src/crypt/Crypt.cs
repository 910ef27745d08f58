/*
 * Provides RSA and AES encryption, SHA-256 hashing and certificate handling around one shared
 * Crypt instance. One of init, initLocalKeys or initWindowsKeystore must run first: each replaces
 * the shared instance under syncRoot, loads the certificate and sets isLocalKeystore, which
 * checkInit and isInitialized read. Encryption uses the loaded certificate's public key locally
 * through BouncyCastle, while RSA decryption goes either to a LocalKeystore or to CryptService
 * with base64 payloads. OAEP results are cached per instance by base64 ciphertext, so repeated
 * values skip the keystore or service. AES helpers exist in a BouncyCastle and a
 * System.Security.Cryptography variant, both driven by the static AesCipherMode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using CyroNia.common.Certif;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Digests;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Utilities.Encoders;
using Org.BouncyCastle.X509;
using X509Certificate = Org.BouncyCastle.X509.X509Certificate;

namespace CyroNia.common.crypt
{
    /// <summary>
    /// Holds the state of one configured crypto setup; static members reach the current one through
    /// getCrypt, so callers share whatever the latest init call installed.
    /// </summary>
    public class Crypt
    {
        #region Singleton

        public Crypt()
        {
        }

        /// <summary>
        /// Guards creation and replacement of the shared instance, so getCrypt and the init methods
        /// never interleave.
        /// </summary>
        internal static object syncRoot = new Object();

        #endregion

        #region Fields

        private static Crypt crypt;
        private const string OID_SUBJECT_KEY_IDENTIFIER = "2.5.29.14";
        private X509Certificate certificate;
        /// <summary>
        /// Three states: null means not initialized, false means decryption goes through
        /// cryptService, true means the local keystore path.
        /// </summary>
        internal bool? isLocalKeystore;

        /// <summary>
        /// Set only by the service-based init and also used there to fetch the certificate from the
        /// service.
        /// </summary>
        internal string keyset;

        /// <summary>
        /// Stays null when initLocalKeys gets no keystore directory and in the Windows store setup.
        /// </summary>
        private LocalKeystore localKeystore;

        internal CryptService cryptService = new CryptService();

        /// <summary>
        /// Static and process-wide, so changing AesCipherMode affects every AES call from then on,
        /// in both helper variants.
        /// </summary>
        private static AesCipherModeTypes aesCipherMode = AesCipherModeTypes.OFB;

        public static AesCipherModeTypes AesCipherMode
        {
            get { return aesCipherMode; }
            set { aesCipherMode = value; }
        }

        /// <summary>
        /// The Description text is the BouncyCastle cipher name read by GetEnumDescription; OFB and
        /// CFB use no padding, so their output length equals the input length.
        /// </summary>
        public enum AesCipherModeTypes
        {
            [Description("AES/ECB/PKCS7PADDING")]
            ECB,

            [Description("AES/CBC/PKCS7PADDING")]
            CBC,

            [Description("AES/OFB/NOPADDING")]
            OFB,

            [Description("AES/CFB/NOPADDING")]
            CFB
        }

        #endregion

        #region Static Helpers

        /// <summary>
        /// Turns certificate text into ASCII bytes for the BouncyCastle parser, so the input is
        /// expected as PEM text.
        /// </summary>
        public static X509Certificate convertCertificate(string cert)
        {
            var certParser = new X509CertificateParser();
            return certParser.ReadCertificate(Encoding.ASCII.GetBytes(cert));
        }

        /// <summary>
        /// Decrypts with the .NET Rijndael cipher using its default padding and the mode from
        /// GetCryptographyCipherMode.
        /// </summary>
        public static byte[] DecryptAesByCryptography(byte[] data, byte[] keyBytes, byte[] iv)
        {
            var mode = GetCryptographyCipherMode();
            var cipher = new RijndaelManaged {Mode = mode};
            var decryptor = cipher.CreateDecryptor(keyBytes, iv);
            var msDecrypt = new MemoryStream(data);
            var csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read);
            // Decrypted data is never longer than the ciphertext, so a buffer of the input length
            // is large enough.
            var retorno = new byte[data.Length];
            int count = csDecrypt.Read(retorno, 0, retorno.Length);

            // Only the bytes the single Read returned are copied out, dropping the unused tail of
            // the buffer.
            var result = new byte[count];
            Buffer.BlockCopy(retorno, 0, result, 0, count);

            msDecrypt.Close();
            csDecrypt.Close();
            return result;
        }

        public static byte[] EncryptAesByCryptography(byte[] data, byte[] keyBytes, byte[] iv)
        {
            var mode = GetCryptographyCipherMode();
            var cipher = new RijndaelManaged { Mode = mode };
            var encryptor = cipher.CreateEncryptor(keyBytes, iv);
            var msEncrypt = new MemoryStream();
            var csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write);
            csEncrypt.Write(data, 0, data.Length);
            // FlushFinalBlock writes the last, padded block; for CBC with PKCS7 a 20-byte input
            // gives 32 bytes of output.
            csEncrypt.FlushFinalBlock();
            
            return msEncrypt.ToArray();
        }
        
        /// <summary>
        /// Maps the shared enum onto the .NET CipherMode; any unknown value falls back to OFB.
        /// </summary>
        private static CipherMode GetCryptographyCipherMode()
        {
            var mode = CipherMode.OFB;

            switch (AesCipherMode)
            {
                case AesCipherModeTypes.OFB:
                    mode = CipherMode.OFB;
                    break;
                case AesCipherModeTypes.CBC:
                    mode = CipherMode.CBC;
                    break;
                case AesCipherModeTypes.CFB:
                    mode = CipherMode.CFB;
                    break;
                case AesCipherModeTypes.ECB:
                    mode = CipherMode.ECB;
                    break;
                default:
                    mode = CipherMode.OFB;
                    break;
            }
            return mode;
        }

        /// <summary>
        /// Cipher name comes from the enum's Description, such as "AES/OFB/NOPADDING"; the key
        /// length picks AES-128, 192 or 256.
        /// </summary>
        public static byte[] decryptAes(byte[] data,
                                        byte[] keyBytes,
                                        byte[] iv)
        {
            var param = ParameterUtilities.CreateKeyParameter("AES", keyBytes);
            var aeadCipher = CipherUtilities.GetCipher(GetEnumDescription(AesCipherMode));
            aeadCipher.Init(false, new ParametersWithIV(param, iv));
            return aeadCipher.DoFinal(data);
        }

        /// <summary>
        /// Mirrors decryptAes with the same key, IV and mode, so its output feeds straight back
        /// into it.
        /// </summary>
        public static byte[] encryptAes(byte[] data,
                                        byte[] keyBytes,
                                        byte[] iv)
        {
            var param = ParameterUtilities.CreateKeyParameter("AES", keyBytes);
            var aeadCipher = CipherUtilities.GetCipher(GetEnumDescription(AesCipherMode));
            
            aeadCipher.Init(true, new ParametersWithIV(param, iv));
            return aeadCipher.DoFinal(data);
        }

        /// <summary>
        /// PKCS#1 v1.5 RSA with the certificate's public key; the data must fit within one RSA
        /// block for that key size.
        /// </summary>
        public static byte[] encryptRsa(byte[] data,
                                        X509Certificate cert)
        {
            var cipherer = CipherUtilities.GetCipher("RSA/ECB/PKCS1Padding");
            cipherer.Init(true, cert.GetPublicKey());
            return cipherer.DoFinal(data);
        }

        /// <summary>
        /// OAEP padding is randomized, so the same input gives a new ciphertext each call and each
        /// result becomes a fresh cache key.
        /// </summary>
        public static byte[] encryptRsaOaep(byte[] data,
                                            X509Certificate cert)
        {
            var cipherer = CipherUtilities.GetCipher("RSA/ECB/OAEPPadding");
            cipherer.Init(true, cert.GetPublicKey());
            var result = cipherer.DoFinal(data);

            // Cache the plain data so it can be returned when this value is decrypted
            getCrypt().rsaDataCache.Add(Convert.ToBase64String(result), data);
            return result;
        }

        /// <summary>
        /// Lazily creates an empty, uninitialized instance if none exists; callers still need an
        /// init call before checkInit passes.
        /// </summary>
        public static Crypt getCrypt()
        {
            lock (syncRoot)
            {
                if (crypt == null)
                {
                    crypt = new Crypt();
                }
                return crypt;
            }
        }

        /// <summary>
        /// Reads the subject key identifier extension by its standard object identifier and returns
        /// it as lowercase hex text.
        /// </summary>
        public static string getSKID(X509Certificate cert)
        {
            var skidOid = new DerObjectIdentifier(OID_SUBJECT_KEY_IDENTIFIER);
            // GetExtensionValue gives the extension's DER-encoded content; its octets hold an
            // inner OCTET STRING with the key identifier.
            var skidHex = Hex.Encode(cert.GetExtensionValue(skidOid).GetOctets());
            var encoding = new ASCIIEncoding();
            var skidHexText = encoding.GetString(skidHex);
            // Skips four hex characters, the tag and one-byte length of that inner OCTET STRING,
            // leaving only the identifier bytes.
            return skidHexText.Substring(4);
        }

        public static byte[] hashData(byte[] data)
        {
            var digest = new Sha256Digest();
            var output = new byte[digest.GetDigestSize()];
            digest.BlockUpdate(data, 0, data.Length);
            digest.DoFinal(output, 0);
            return output;
        }

        /// <summary>
        /// Encodes the text as ASCII, so characters outside ASCII become '?' before hashing; the
        /// SHA-256 digest is returned as base64.
        /// </summary>
        public static string hashData(string data)
        {
            var hash = hashData(Encoding.ASCII.GetBytes(data));
            return Convert.ToBase64String(hash);
        }

        public static void init(string serviceUrl,
                                string keySet)
        {
            init(new[] {serviceUrl}, keySet);
        }

        /// <summary>
        /// Replaces the shared instance, hands the URL list to the service and fetches the
        /// certificate for keySet from it as text.
        /// </summary>
        public static void init(string[] serviceUrlList,
                                string keySet)
        {
            lock (syncRoot)
            {
                crypt = new Crypt();
                crypt.keyset = keySet;
                crypt.cryptService.setServiceUrlList(serviceUrlList);
                crypt.certificate = convertCertificate(crypt.cryptService.getCertificate(keySet));
                crypt.isLocalKeystore = false;
            }
        }

        /// <summary>
        /// Relative paths are resolved against the application base directory through setAppDir.
        /// </summary>
        public static void initLocalKeys(string certFile,
                                         string keystoreDir)
        {
            lock (syncRoot)
            {
                // The shared instance is replaced before the null check, so a null certFile leaves
                // an uninitialized instance behind.
                crypt = new Crypt();
                if (certFile == null)
                {
                    throw new CryptException("certificate file param is null");
                }
                certFile = setAppDir(certFile);
                crypt.certificate = readCertificate(certFile);

                if (keystoreDir != null)
                {
                    keystoreDir = setAppDir(keystoreDir);
                    crypt.localKeystore = new LocalKeystore(keystoreDir);
                }

                crypt.isLocalKeystore = true;
            }
        }

        /// <summary>
        /// Looks up a Windows store certificate by friendly name and keeps only its public part,
        /// converted into a BouncyCastle certificate.
        /// </summary>
        public static void initWindowsKeystore(StoreLocation storeLocation,
                                               string certName)
        {
            lock (syncRoot)
            {
                crypt = new Crypt();
                var cert = getCertificate(storeLocation, certName);
                // Wraps the DER export in PEM markers so the BouncyCastle parser reads it as text.
                var certificate = "-----BEGIN CERTIFICATE-----\n";
                certificate += Convert.ToBase64String(cert.Export(X509ContentType.Cert));
                certificate += "\n-----END CERTIFICATE-----\n";
                var encoding = new ASCIIEncoding();
                crypt.certificate = new X509CertificateParser().ReadCertificate(encoding.GetBytes(certificate.ToCharArray()));
                crypt.isLocalKeystore = true;
            }
        }

        /// <summary>
        /// Goes through getCrypt, so calling it before any init creates an empty instance and
        /// returns false.
        /// </summary>
        public static bool isInitialized()
        {
            if (getCrypt().isLocalKeystore == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Parses the first certificate in the file, PEM or DER; the parser returns null when no
        /// certificate is found, which becomes a CryptException.
        /// </summary>
        public static X509Certificate readCertificate(string certFile)
        {
            Stream inStream = new FileInfo(certFile).OpenRead();
            var certParser = new X509CertificateParser();
            var cert = certParser.ReadCertificate(inStream);
            inStream.Close();

            if (cert == null)
            {
                throw new CryptException("error reading certificate");
            }

            return cert;
        }

        #endregion

        #region Public API

        /// <summary>
        /// Wraps plain bytes with the certificate captured at construction, offering its RSA
        /// ciphertext, SHA-256 hash and key identifier as strings.
        /// </summary>
        public class EncryptedData
        {
            protected byte[] data;
            X509Certificate x509Certificate;

            /// <summary>
            /// Captures the shared instance's current certificate, so a later init does not change
            /// what this object encrypts with.
            /// </summary>
            public EncryptedData(byte[] data)
            {
                this.data = data;
                x509Certificate = getCrypt().getCertificate();
            }

            public static EncryptedData enryptRsa(byte[] data)
            {
                return new EncryptedData(data);
            }

            /// <summary>
            /// Null data gives null; otherwise PKCS#1 RSA under the captured certificate, returned
            /// as base64.
            /// </summary>
            public string getEncryptedValue()
            {
                if (data == null)
                {
                    return null;
                }
                var crypted = encryptRsa(data, getCertificate());
                return Convert.ToBase64String(crypted);
            }

            public string getHash()
            {
                if (data == null)
                {
                    return null;
                }
                return Convert.ToBase64String(hashData(data));
            }

            public string getSKID()
            {
                return Crypt.getSKID(x509Certificate);
            }

            /// <summary>
            /// Fetches the certificate again after checkInit only if none was captured at
            /// construction.
            /// </summary>
            private X509Certificate getCertificate()
            {
                if (x509Certificate == null)
                {
                    getCrypt().checkInit();
                    x509Certificate = getCrypt().getCertificate();
                }
                return x509Certificate;
            }
        }

        /// <summary>
        /// Local setups decrypt directly; otherwise the ciphertext is sent as base64 in a CardData
        /// and the service's base64 plain text is decoded.
        /// </summary>
        public byte[] decryptRsa(byte[] encrypted,
                                 string key)
        {
            checkInit();

            if ((bool) isLocalKeystore)
            {
                return localKeystore.decryptRSA(key, encrypted);
            }

            var cardData = new CardData();
            cardData.keyName = key;
            cardData.encrypted = Convert.ToBase64String(encrypted);
            var data = cryptService.cryptFile(cardData, cryptOperation.DECRYPT);

            return Convert.FromBase64String(data.plain);
        }

        public byte[] decryptRsa(string encrypted,
                                 string key)
        {
            return decryptRsa(Convert.FromBase64String(encrypted), key);
        }

        /// <summary>
        /// The cache is checked after checkInit but before any keystore or service call, so values
        /// this instance encrypted or already decrypted return at once.
        /// </summary>
        public byte[] decryptRsaOaep(byte[] encrypted,
                                     string key)
        {
            checkInit();

            if (rsaDataCache.ContainsKey(Convert.ToBase64String(encrypted)))
            {
                return rsaDataCache[Convert.ToBase64String(encrypted)];
            }

            if ((bool) isLocalKeystore)
            {
                return localKeystore.decryptRSAOaep(key, encrypted);
            }

            var cardData = new CardData();
            cardData.keyName = key;
            cardData.encrypted = Convert.ToBase64String(encrypted);

            var data = cryptService.cryptFileOaep(cardData, cryptOperation.DECRYPT);
            var result = Convert.FromBase64String(data.plain);
            // Service results are cached under the same base64 key; local keystore results are
            // not.
            rsaDataCache.Add(Convert.ToBase64String(encrypted), result);
            return result;
        }

        public byte[] decryptRsaOaep(string encrypted,
                                     string key)
        {
            return decryptRsaOaep(Convert.FromBase64String(encrypted), key);
        }

        public X509Certificate getCertificate()
        {
            return certificate;
        }

        public string getKeySet()
        {
            return keyset;
        }

        /// <summary>
        /// Requires initialization, then leaves the work to the service.
        /// </summary>
        public string reCryptAst(string astFile)
        {
            checkInit();
            return cryptService.recryptAst(astFile);
        }

        #endregion

        #region Non-Public API

        /// <summary>
        /// Every decryption and recrypt path calls this first, so an uninitialized instance fails
        /// with a CryptException instead of reading null state.
        /// </summary>
        internal void checkInit()
        {
            if (isLocalKeystore == null)
            {
                throw new CryptException("grCrypt not initialized");
            }
        }

        /// <summary>
        /// Maps base64 ciphertext to plain bytes; it lives on the instance, so an init call that
        /// replaces the instance starts with an empty cache.
        /// </summary>
        private readonly Dictionary<string, byte[]> rsaDataCache = new Dictionary<string, byte[]>();

        /// <summary>
        /// Returns the first certificate whose friendly name matches exactly, and throws if that
        /// one lacks a private key even when a later one might not.
        /// </summary>
        private static X509Certificate2 getCertificate(StoreLocation storeLocation,
                                                       string certName)
        {
            var store = new X509Store(storeLocation);
            store.Open(OpenFlags.ReadOnly);
            foreach (var cert in store.Certificates)
            {
                if (cert.FriendlyName == certName)
                {
                    if (!cert.HasPrivateKey)
                    {
                        throw new CryptException("certificate has no private key");
                    }
                    return cert;
                }
            }
            throw new CryptException("certificate not found (" + storeLocation + "/" + certName + ")");
        }

        /// <summary>
        /// Paths containing a colon or starting with a slash count as absolute and are returned
        /// unchanged.
        /// </summary>
        private static string setAppDir(string file)
        {
            if (file.Contains(":") || file.StartsWith("/"))
            {
                return file;
            }

            file = AppDomain.CurrentDomain.BaseDirectory + "/" + file;
            // With base "C:\app\" and "keys/c.pem", the joined "C:\app\/keys/c.pem" becomes
            // "C:/app//keys/c.pem" and then "C:/app/keys/c.pem".
            file = file.Replace("\\", "/").Replace("//", "/");
            return file;
        }

        private static string GetEnumDescription(AesCipherModeTypes value)
        {
            var fi = value.GetType().GetField(value.ToString());
            var attributes = fi.GetCustomAttributes(typeof (DescriptionAttribute), false) as DescriptionAttribute[];
            // Falls back to the enum name when a member has no Description attribute.
            return attributes != null && attributes.Length > 0 ? attributes[0].Description : value.ToString();
        }

        #endregion
    }
}
