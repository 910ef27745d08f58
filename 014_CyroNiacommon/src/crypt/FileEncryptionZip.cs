/*
 * Keeps a zip archive in which each added file is stored AES-encrypted as its name plus ".aes",
 * next to an optional UTF-8 metadata entry and an index entry. The index holds a "V2" line, the
 * RSA-OAEP-encrypted IV and key, a key identifier, and one "name: base64hash" line per file. The
 * constructor either loads the key and file list from an existing archive's index or generates a
 * fresh IV and key and wraps them with the shared Crypt certificate. Each public operation reopens
 * the archive; writers begin an update, change entries, and then call writeRsaFile, which rebuilds
 * the index from the in-memory list, commits and closes. Decryption checks the plaintext hash
 * against the one recorded in the index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;

namespace CyroNia.common.crypt
{
    public class FileEncryptionZip
    {
        /// <summary>
        /// Shared Crypt instance: it decrypts the wrapped key with the private key matching skid,
        /// and it supplies the certificate used to wrap new keys.
        /// </summary>
        private static readonly Crypt crypt = Crypt.getCrypt();
        private static string indexFileName = "index.rsa";
        private static string metadataFileName = "metadata.txt";
        private readonly string zipFileName;
        /// <summary>
        /// In-memory mirror of the index's file lines, keyed by file name; writeRsaFile serializes
        /// it, so it must match the archive's ".aes" entries.
        /// </summary>
        private readonly Dictionary<string, FileData> fileList = new Dictionary<string, FileData>();
        /// <summary>
        /// Always 16 bytes; it comes from the first 16 bytes of the unwrapped blob or from the
        /// random generator.
        /// </summary>
        private byte[] aesIv;
        private byte[] aesKey;
        /// <summary>
        /// Base64 RSA-OAEP ciphertext of IV followed by key; it is written back unchanged, so every
        /// rewrite of the index keeps the same AES key.
        /// </summary>
        private string rsaEncrypted;
        private string skid;

        public FileEncryptionZip(FileInfo zipFile)
        {
            zipFileName = zipFile.FullName;

            // Nothing is written to disk here; a new archive appears only when the first writer
            // opens it in update mode.
            if (new FileInfo(zipFileName).Exists)
                parseRsaFile();
            else
                genRandomKey();
        }

        /// <summary>
        /// Reads until size bytes are read or the stream ends, and then closes the stream, so the
        /// caller's stream is consumed here.
        /// </summary>
        protected byte[] streamToByteArray(Stream stream, int size)
        {
            var data = new byte[size];
            var offset = 0;
            while (offset < size)
            {
                var read = stream.Read(data, offset, size - offset);
                if (read <= 0)
                    break;
                offset += read;
            }
            stream.Close();
            return data;
        }

        private void parseRsaFile()
        {
            var zipFile = openZipFile(false);

            var index = zipFile.GetEntry(indexFileName);
            var s = new StreamReader(zipFile.GetInputStream(index));
            var version = s.ReadLine();
            // Only the exact first line "V2" is accepted.
            if (version.CompareTo("V2") != 0)
                throw new CryptException("illegal input file");


            rsaEncrypted = s.ReadLine();
            skid = s.ReadLine();
            var key = crypt.decryptRsaOaep(rsaEncrypted, skid);
            // The blob is IV first, then key: a 32-byte blob gives a 16-byte IV and a 16-byte key,
            // the layout genRandomKey builds.
            aesKey = new byte[key.Length - 16];
            aesIv = new byte[16];

            Buffer.BlockCopy(key, 0, aesIv, 0, 16);
            Buffer.BlockCopy(key, 16, aesKey, 0, key.Length - 16);

            while (!s.EndOfStream)
            {
                var line = s.ReadLine();
                // A blank line ends the file list.
                if (line.Trim().CompareTo("") == 0)
                    break;

                // Splitting on ':' is why addFile rejects names containing a colon.
                var data = line.Split(new[] {':'});
                if (data.Length != 2)
                    throw new CryptException("illegal file data");
                var f = new FileData
                {
                    fileName = data[0],
                    hash = Convert.FromBase64String(data[1])
                };

                // A repeated name in the index is reported as a CryptException rather than the
                // dictionary's ArgumentException.
                try
                {
                    fileList.Add(f.fileName, f);
                }
                catch (ArgumentException)
                {
                    throw new CryptException("duplicate fileName");
                }
            }

            s.Close();
            zipFile.Close();
        }

        public string[] getFileList()
        {
            var fileList = new ArrayList();
            foreach (var fp in this.fileList)
                fileList.Add(fp.Value.fileName);

            return (string[]) fileList.ToArray(typeof(string));
        }

        public byte[] decryptFile(string imageFileName)
        {
            var zipFile = openZipFile(false);

            // A name that is not in the list throws KeyNotFoundException from the dictionary.
            var fileData = fileList[imageFileName];
            var aesFile = zipFile.GetEntry(fileData.fileName + ".aes");

            // The whole entry is read into memory using its recorded size; streamToByteArray also
            // closes the entry stream.
            var encrypted = streamToByteArray(zipFile.GetInputStream(aesFile), Convert.ToInt32(aesFile.Size));
            var decrypted = Crypt.decryptAes(encrypted, aesKey, aesIv);

            var hash = Crypt.hashData(decrypted);
            // Hashes are compared by their base64 forms, and the error message carries both
            // values.
            if (Convert.ToBase64String(hash).CompareTo(Convert.ToBase64String(fileData.hash)) != 0)
                throw new CryptException("hash does not match " + Convert.ToBase64String(hash) + " " +
                                         Convert.ToBase64String(fileData.hash));
            zipFile.Close();
            return decrypted;
        }

        private void writeRsaFile(ZipFile zipFile)
        {
            // The old index entry is removed so that the Add below replaces it instead of leaving
            // two entries.
            var indexEntry = zipFile.GetEntry(indexFileName);
            if (indexEntry != null)
                zipFile.Delete(indexEntry);
            zipFile.GetEntry(indexFileName);

            var index = "";
            index += "V2\n";
            index += rsaEncrypted + "\n";
            index += skid + "\n";
            foreach (var fp in fileList)
                index += fp.Value.fileName + ": " + Convert.ToBase64String(fp.Value.hash) + "\n";

            zipFile.Add(new MemoryDataSource(Encoding.UTF8.GetBytes(index)), indexFileName);
            // This commit also writes whatever the caller staged in the same update (an added
            // ".aes" entry, a metadata change or a deletion), so callers rely on writeRsaFile to
            // finish and close their update.
            zipFile.CommitUpdate();
            zipFile.Close();
        }

        private void genRandomKey()
        {
            // A SHA1PRNG generator seeded with 20 bytes from its own GenerateSeed supplies both
            // the IV and the key.
            var rndRngAes = Org.BouncyCastle.Security.SecureRandom.GetInstance("SHA1PRNG");
            rndRngAes.SetSeed(rndRngAes.GenerateSeed(20));
            aesIv = new byte[16];
            rndRngAes.NextBytes(aesIv);
            aesKey = new byte[16];
            rndRngAes.NextBytes(aesKey);
            // kv is IV(16) followed by key(16), 32 bytes, which parseRsaFile splits back at offset
            // 16.
            var kv = new byte[aesIv.Length + aesKey.Length];
            Buffer.BlockCopy(aesIv, 0, kv, 0, aesIv.Length);
            Buffer.BlockCopy(aesKey, 0, kv, 16, aesKey.Length);

            var cert = crypt.getCertificate();
            rsaEncrypted = Convert.ToBase64String(Crypt.encryptRsaOaep(kv, cert));
            skid = Crypt.getSKID(cert);
        }


        public void addFile(string fileName, byte[] data)
        {
            // Backslashes, "//" and colons are refused; a colon would break the index's "name:
            // hash" split.
            if (fileName.Contains("\\") || fileName.Contains("//") || fileName.Contains(":"))
                throw new CryptException("illegal filename");

            var fileData = new FileData
            {
                fileName = fileName,
                hash = Crypt.hashData(data)
            };

            // Hashing and encrypting happen before the name is registered, so a duplicate name
            // throws before the archive is opened.
            var encrypted = Crypt.encryptAes(data, aesKey, aesIv);
            try
            {
                fileList.Add(fileData.fileName, fileData);
            }
            catch (ArgumentException)
            {
                throw new CryptException("duplicate fileName");
            }

            // Update mode creates the archive if it does not exist yet.
            var zipFile = openZipFile(true);
            zipFile.Add(new MemoryDataSource(encrypted), fileName + ".aes");
            writeRsaFile(zipFile);
        }


        public void setMetadata(string metadata)
        {
            var zipFile = openZipFile(true);

            // Any existing metadata entry is deleted first so exactly one remains.
            var metadataEntry = zipFile.GetEntry(metadataFileName);
            if (metadataEntry != null)
                zipFile.Delete(metadataEntry);
            zipFile.Add(new MemoryDataSource(Encoding.UTF8.GetBytes(metadata)), metadataFileName);
            writeRsaFile(zipFile);
        }

        public string getMetadata()
        {
            var zipFile = openZipFile(false);
            var metadata = zipFile.GetEntry(metadataFileName);
            // When there is no metadata entry the result is an empty string.
            string metaString = "";
            if (metadata != null)
            {
                var data =
                    streamToByteArray(zipFile.GetInputStream(metadata), Convert.ToInt32(metadata.Size));

                metaString = new UTF8Encoding().GetString(data);
            }
            zipFile.Close();
            return metaString;
        }

        public void deleteFile(string imageFileName)
        {
            var zipFile = openZipFile(true);
            // The ".aes" entry is staged for deletion; removing a name that is not in the list
            // leaves the list unchanged.
            zipFile.Delete(imageFileName + ".aes");
            fileList.Remove(imageFileName);
            writeRsaFile(zipFile);
        }


        /// <summary>
        /// A missing archive is created only in update mode and otherwise raises CryptException. In
        /// update mode BeginUpdate is called, and the caller must finish the update with
        /// CommitUpdate, which writeRsaFile does.
        /// </summary>
        private ZipFile openZipFile(bool updateEnabled)
        {
            var f = new FileInfo(zipFileName);
            ZipFile zipFile;
            if (f.Exists)
                zipFile = new ZipFile(zipFileName);
            else if (updateEnabled)
                zipFile = ZipFile.Create(zipFileName);
            else
                throw new CryptException("zip-file not found");
            if (updateEnabled)
                zipFile.BeginUpdate();
            return zipFile;
        }

        /// <summary>
        /// One index line: the stored file name and the hash of its plaintext.
        /// </summary>
        private class FileData
        {
            public string fileName;
            public byte[] hash;
        }
    }
}
