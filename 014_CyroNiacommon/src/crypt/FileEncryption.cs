/*
 * Stores files encrypted with a single AES key and IV in the directory of an index file, and reads
 * them back. The index is a text file holding the marker "V2", the IV and key encrypted with
 * RSA-OAEP as Base64, a key identifier, and one "name: Base64 hash" line per stored file. The
 * constructor either loads that index, recovering the AES key material through the shared Crypt
 * instance, or creates new key material when no index exists yet. addFile hashes the plaintext,
 * writes the encrypted "<name>.aes" file and then rewrites the whole index. decryptFile decrypts a
 * file and checks the result against the hash recorded in the index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using CyroNia.common.util;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.Security;

namespace CyroNia.common.crypt {
    public class FileEncryption {
        /// <summary>
        /// One index entry: the stored name and the hash of the plaintext, which decryptFile checks
        /// after decryption.
        /// </summary>
        private class FileData {
            public string fileName;
            public byte[] hash;
        }

        private static readonly Crypt crypt = Crypt.getCrypt();
        private readonly FileInfo rsaFile;
        private byte[] aesIv;
        private byte[] aesKey;
        private string rsaEncrypted;
        private string skid;
        private readonly Dictionary<string, FileData> fileList = new Dictionary<string, FileData>();

        public FileEncryption(FileInfo rsaFile) {
            this.rsaFile = rsaFile;
            // A new key is kept only in memory until the first addFile call writes the index.
            if (rsaFile.Exists)
                parseRsaFile();
            else genRandomKey();
        }

        private void parseRsaFile() {
            StreamReader sr = new StreamReader(rsaFile.OpenRead());
            string version = sr.ReadLine();
            if (version.CompareTo("V2") != 0)
                throw new CryptException("illegal input file");
            rsaEncrypted = sr.ReadLine();
            skid = sr.ReadLine();
            // The plaintext holds the 16-byte IV first and the key after it, the same layout
            // genRandomKey builds; a plaintext shorter than 16 bytes gives a negative array length
            // and throws.
            byte[] plain = crypt.decryptRsaOaep(rsaEncrypted, skid);
            aesKey = new byte[plain.Length - 16];
            aesIv = new byte[16];
            Buffer.BlockCopy(plain, 0, aesIv, 0, 16);
            Buffer.BlockCopy(plain, 16, aesKey, 0, plain.Length - 16);
            // Entries run until the end of the stream or the first blank line, and each must split
            // into exactly two parts on ':'. addFile rejects names containing ':', so this split
            // stays unambiguous.
            while (!sr.EndOfStream) {
                String line = sr.ReadLine();
                if (line.Trim().CompareTo("") == 0)
                    break;
                string[] blocks = line.Split(':');
                if (blocks.Length != 2)
                    throw new CryptException("illegal file data");

                FileData fd = new FileData();
                fd.fileName = blocks[0];
                fd.hash = Convert.FromBase64String(blocks[1]);
                try {
                    // Dictionary.Add throws ArgumentException on a repeated key, which is turned
                    // into a CryptException here.
                    fileList.Add(fd.fileName, fd);
                } catch (ArgumentException) {
                    throw new CryptException("duplicate fileName");
                }
            }
            sr.Close();
        }

        public string[] getFileList() {
            ArrayList al = new ArrayList();
            foreach (KeyValuePair<string, FileData> fd in fileList)
                al.Add(fd.Value.fileName);
            return al.ToArray(typeof (string)) as string[];
        }

        public byte[] decryptFile(String imageFileName) {
            // The indexer throws KeyNotFoundException for a name that has no index entry.
            FileData fd = fileList[imageFileName];
            FileInfo imageFile = new FileInfo(rsaFile.Directory + "/" + fd.fileName + ".aes");
            FileStream fs = imageFile.OpenRead();
            // Reads the whole encrypted file at once; the cast to int caps it at int.MaxValue
            // bytes.
            byte[] encData = new BinaryReader(fs).ReadBytes((int) imageFile.Length);
            fs.Close();
            byte[] decData = Crypt.decryptAes(encData, aesKey, aesIv);
            byte[] hash = Crypt.hashData(decData);
            // The two hashes are compared as their Base64 text, so any differing byte fails the
            // check.
            if (Convert.ToBase64String(hash).CompareTo(Convert.ToBase64String(fd.hash)) != 0)
                throw new CryptException("hash does not match " + Convert.ToBase64String(hash) + " " +
                                         Convert.ToBase64String(fd.hash));

            return decData;
        }

        private void writeRsaFile() {
            // Deleting first stops OpenWrite from leaving trailing bytes of a longer old index
            // behind the new content.
            if (rsaFile.Exists)
                rsaFile.Delete();
            StreamWriter sw = new StreamWriter(rsaFile.OpenWrite());
            sw.WriteLine("V2");
            sw.WriteLine(rsaEncrypted);
            sw.WriteLine(skid);
            foreach (KeyValuePair<string, FileData> fd in fileList)
                sw.WriteLine(fd.Value.fileName + ": " + Convert.ToBase64String(fd.Value.hash));
            sw.Close();
        }

        private void genRandomKey() {
            SecureRandom rand = SecureRandom.GetInstance("SHA1PRNG");
            rand.SetSeed(rand.GenerateSeed(20));
            aesIv = new byte[16];
            rand.NextBytes(aesIv);
            aesKey = new byte[16];
            rand.NextBytes(aesKey);

            // 32 bytes: IV at 0..15 and key at 16..31, which parseRsaFile splits apart again at
            // offset 16.
            byte[] plain = new byte[aesIv.Length + aesKey.Length];
            Buffer.BlockCopy(aesIv, 0, plain, 0, aesIv.Length);
            Buffer.BlockCopy(aesKey, 0, plain, aesIv.Length, aesKey.Length);

            X509Certificate cert = crypt.getCertificate();
            rsaEncrypted = Convert.ToBase64String(Crypt.encryptRsaOaep(plain, cert));
            // The key identifier is saved next to the ciphertext so parseRsaFile can pass it to
            // decryptRsaOaep.
            skid = Crypt.getSKID(cert);
        }

        public void addFile(String fileName, byte[] data) {
            // Rejects backslashes, "//", colons and any ".." segment, so single-slash subpaths
            // stay under the index directory. For example, "a/../b" splits into ["a","..","b"] and
            // is rejected, while "a/b" is accepted.
            if (fileName.Contains("\\") || fileName.Contains("//") || fileName.Contains(":") || Array.IndexOf(fileName.Split('/'), "..") >= 0)
                throw new CryptException("illegal filename");
            if (fileList.ContainsKey(fileName))
                throw new CryptException("duplicate fileName");
            FileData fd = new FileData();
            fd.fileName = fileName;
            fd.hash = Crypt.hashData(data);

            // Every file is encrypted with the same key and IV.
            byte[] encData = Crypt.encryptAes(data, aesKey, aesIv);

            FileInfo imageFile = new FileInfo(rsaFile.Directory + "/" + fileName + ".aes");
            // FileInfo.Create overwrites an existing file of the same name; any subdirectory in
            // the name must already exist.
            BinaryWriter imageFileStream = new BinaryWriter(imageFile.Create());

            imageFileStream.Write(encData);
            imageFileStream.Close();
            try {
                fileList.Add(fd.fileName, fd);
            } catch (ArgumentException) {
                throw new CryptException("duplicate fileName");
            }
            // The whole index is rewritten after each add, and the first call also saves the
            // encrypted key.
            writeRsaFile();
        }
    }
}
