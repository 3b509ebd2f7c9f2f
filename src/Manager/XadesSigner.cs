
using System;
using System.Threading;
using System.Windows;
using System.Xml;

using tr.gov.tubitak.uekae.esya.api.asn.x509;
using tr.gov.tubitak.uekae.esya.api.common.crypto;

namespace AccountApplication.Manager
{
    /// <summary>
    /// Serializes signing across processes through the named mutex "DalsaNor", held from
    /// construction until Dispose. Mutexes are thread-affine, so dispose on the constructing
    /// thread.
    /// </summary>
    internal class XadesSigner : IDisposable
    {
        private Mutex mutex { get; set; }

        bool disposed = false;
        CounterSigner signer = null;

        public XadesSigner()
        {
            try
            {
                // Blocks with no timeout until the current holder releases.
                mutex = Mutex.OpenExisting("DalsaNor");
                mutex.WaitOne();
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                // Another process may create the mutex between the failed open and this call;
                // then ownership is not granted here and is waited for.
                bool createdNew;
                mutex = new Mutex(true, "DalsaNor", out createdNew);
                if (!createdNew)
                    mutex.WaitOne();
            }
            catch (AbandonedMutexException)
            {
                // This path is reached when the previous holder exited without releasing. The wait
                // that threw has still given this thread ownership, so it is kept as it is.
            }

            signer = new CounterSigner();
        }

        internal string SignaturaValue { get { return signer.SignatureValue; } }

        public XmlDocument Sign(XmlDocument defterDoc, string contentName, ECertificate cert, BaseSigner baseSigner)
        {
            return signer.CreateSign(defterDoc, contentName, cert, baseSigner);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #region private Members
        /// <summary>
        /// The finalizer thread does not own the mutex, so it is released only on an explicit
        /// Dispose.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                signer.Dispose();
                mutex.ReleaseMutex();
                mutex.Dispose();
            }

            disposed = true;
        }

        ~XadesSigner()
        {
            Dispose(false);
        }
        #endregion
    }
}
