/*
 * Exposes a byte array to SharpZipLib as an IStaticDataSource; each GetSource call returns a new
 * MemoryStream over that array.
 */
using System.IO;
using ICSharpCode;
using ICSharpCode.SharpZipLib.Zip;


namespace CyroNia.common.crypt
{
    class MemoryDataSource : IStaticDataSource
    {
        public MemoryDataSource(byte[] data)
        {
            this.data_ = data;
        }
        private byte[] data_;

        #region IStaticDataSource Member

        public Stream GetSource()
        {
            return new MemoryStream(data_);
        }

        #endregion
    }
}
