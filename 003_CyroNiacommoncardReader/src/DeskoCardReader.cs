/*
 * Wraps a native reader driver that reports magnetic stripe, barcode and OCR reads through a
 * callback. Open registers DataAvailableCallback with the driver, keeps the delegate alive with a
 * GCHandle and caches the software and hardware version strings. When the driver signals data, the
 * callback queues HandleCallback on the thread pool, which fetches the data and raises
 * EventHandler with a document type and the strings read. Close or Dispose closes the device and
 * frees the callback handle.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace CyroNia.common.cardReader
{
    public class DeskoCardReader : ICardReader, IDisposable
    {
        /// <summary>
        /// Keeps the callback delegate reachable while the driver holds a pointer to it; otherwise
        /// the garbage collector could collect the delegate while native code still calls it.
        /// </summary>
        private GCHandle callbackHandle;

        private bool disposed;

        private string hwVersion;

        private string swVersion;

        private EventHandler<CardReaderEventArgs> m_EventHandler;

        public void Open()
        {
            try
            {
                CheckDisposed();
                DeskoNativeMethods.CallBack callBack = DataAvailableCallback;
                callbackHandle = GCHandle.Alloc(callBack);

                // Opens device 0 with no context pointer; any return code other than success or
                // unknown throws here.
                CheckErrorCode(DeskoNativeMethods.openReadDevice(0, callBack, IntPtr.Zero));

                swVersion = ReadSoftwareVersion();
                hwVersion = ReadHardwareVersion();
                // A blank version string comes back as null, so a driver or reader that answers
                // with nothing counts as a failure to open.
                if (swVersion == null)
                {
                    throw new CardReaderException("error accessing desko driver");
                }

                if (hwVersion == null)
                {
                    throw new CardReaderException("error accessing desko cardreader");
                }
            }
            catch (CardReaderException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                // Other failures are wrapped, so Open surfaces only CardReaderException.
                throw new CardReaderException("error accessing desko cardreader ", e);
            }

        }

        /// <summary>
        /// Driver errors and the ObjectDisposedException are swallowed, so Close never throws; the
        /// callback handle is freed only if closeReadDevice returned an accepted code.
        /// </summary>
        public void Close()
        {
            try
            {
                CheckDisposed();

                CheckErrorCode(DeskoNativeMethods.closeReadDevice());
                callbackHandle.Free();
            }
            catch (Exception)
            {

            }
        }

        public String GetSoftwareVersion()
        {
            return swVersion;
        }

        public String GetHardwareVersion()
        {
            return hwVersion;
        }

        /// <summary>
        /// Handlers are added and removed with a lock-free compare-exchange loop: if another thread
        /// replaces m_EventHandler between the read and the exchange, the loop retries on the new
        /// list, so no concurrent subscription is lost.
        /// </summary>
        public event EventHandler<CardReaderEventArgs> EventHandler
        {
            add
            {
                EventHandler<CardReaderEventArgs> oldHandler;
                EventHandler<CardReaderEventArgs> newHandler;
                do
                {
                    oldHandler = m_EventHandler;
                    newHandler = (EventHandler<CardReaderEventArgs>) Delegate.Combine(oldHandler, value);
                } while (Interlocked.CompareExchange(ref m_EventHandler,
                                                     newHandler, oldHandler) != oldHandler);
            }
            remove
            {
                EventHandler<CardReaderEventArgs> oldHandler;
                EventHandler<CardReaderEventArgs> newHandler;
                do
                {
                    oldHandler = m_EventHandler;
                    newHandler = (EventHandler<CardReaderEventArgs>) Delegate.Remove(oldHandler, value);
                } while (Interlocked.CompareExchange(ref m_EventHandler,
                                                     newHandler, oldHandler) != oldHandler);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private String ReadSoftwareVersion()
        {
            CheckDisposed();

            int length = 255;
            StringBuilder response = new StringBuilder(length);
            CheckErrorCode(DeskoNativeMethods.getInfoDevice(1, ref length, response));

            if (response.ToString().Trim().Equals(""))
            {
                return null;
            }
            return response.ToString();
        }

        private String ReadHardwareVersion()
        {
            CheckDisposed();

            int length = 255;
            StringBuilder response = new StringBuilder(length);
            CheckErrorCode(DeskoNativeMethods.getInfoDevice(2, ref length, response));

            if (response.ToString().Trim().Equals(""))
            {
                return null;
            }
            return response.ToString();
        }

        /// <summary>
        /// Reads nothing itself: a non-success status drops the event, and otherwise the track
        /// bitmask is boxed and handed to HandleCallback on a pool thread.
        /// </summary>
        private void DataAvailableCallback(int status, int trackBits)
        {
            // exit if no data is available
            if (status != DeskoNativeMethods.DESCO_SUCCESS)
            {
                return;
            }

            // schedule a new thread in which the callback should be handled
            ThreadPool.QueueUserWorkItem(HandleCallback, trackBits);
        }

        /// <summary>
        /// The bitmask picks one branch: the low four bits are magnetic tracks, then barcode (32),
        /// then OCR (16). For example, trackBits 5 (binary 101) reads tracks 1 and 3 and yields two
        /// strings with DocumentType.MSR.
        /// </summary>
        private void HandleCallback(object input)
        {
            int trackBits = (int)input;

            List<string> data = new List<String>();
            DocumentType docType = DocumentType.NoValidDocumentType;
            int bufferLength = 256;
            StringBuilder response = new StringBuilder(bufferLength);
            try
            {
                if ((trackBits & 15) > 0)
                {
                    // process magnetic card here
                    int trackMask = 1;
                    // trackMask doubles on each pass (1, 2, 4, 8), pairing bit value 2^(n-1) with
                    // track ID n.
                    for (int trackID = 1; trackID <= 4; trackID++)
                    {
                        if ((trackBits & trackMask) == trackMask)
                        {
                            // len comes back as the length read, so each track starts with the full buffer again.
                            bufferLength = response.Capacity;
                            CheckErrorCode(DeskoNativeMethods.getTrackData(trackID, ref bufferLength, response));
                            data.Add(response.ToString());
                        }
                        trackMask = trackMask << 1;
                    }

                    docType = DocumentType.MSR;
                }
                else if ((trackBits & 32) > 0)
                {
                    // process barcode here
                    CheckErrorCode(DeskoNativeMethods.getTrackData(6, ref bufferLength, response));

                    data.Add(response.ToString());
                    docType = DocumentType.BCR;
                }
                else if ((trackBits & 16) > 0)
                {
                    // process OCR here
                    CheckErrorCode(DeskoNativeMethods.getTrackData(5, ref bufferLength, response));

                    data.Add(response.ToString());
                    docType = DocumentType.OCR;
                }
            }
            catch (CardReaderException)
            {
                // This runs on a pool thread, where a throw would end the process: a driver error
                // while reading drops the read, as a failed status does above.
                return;
            }

            // Nothing is raised when no data was collected, as when none of the checked bits is
            // set; handlers run on the pool thread, not the driver's.
            if (data.Count > 0 && m_EventHandler != null)
            {
                m_EventHandler(this, new CardReaderEventArgs(docType, data.ToArray()));
            }
        }

        private void CheckDisposed()
        {
            if (disposed)
            {
                throw new ObjectDisposedException("DeskoCardReader");
            }
        }

        /// <summary>
        /// DESCO_UNKNOWN is accepted along with DESCO_SUCCESS; every other code becomes a
        /// CardReaderException carrying it.
        /// </summary>
        private static void CheckErrorCode(int errorCode)
        {
            if (errorCode != DeskoNativeMethods.DESCO_SUCCESS && errorCode != DeskoNativeMethods.DESCO_UNKNOWN)
            {
                throw new CardReaderException(errorCode);
            }
        }

        /// <summary>
        /// Repeat calls return at once because of the disposed flag. The handle is freed only on
        /// the explicit Dispose path, while the finalizer path still closes the device.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing && callbackHandle.IsAllocated)
            {
                callbackHandle.Free();
            }

            try
            {
                DeskoNativeMethods.closeReadDevice();
            }
            catch (Exception)
            {
            } // We may be disposed without close being called, which might throw an exception.

            disposed = true;
        }

        /// <summary>
        /// Runs only if Dispose was never called, since Dispose suppresses finalization.
        /// </summary>
        ~DeskoCardReader()
        {
            Dispose(false);
        }
    }
}
