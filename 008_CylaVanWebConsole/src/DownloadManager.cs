using CylaVan.Objects.Commands.Custom;
using CylaVan.Objects.Event_args;
using GALVETIX.Lock;
using BelneLin.Network;
using GALVETIX.Time;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace CylaVan.WebConsole
{
    /// <summary>
    /// Tracks file downloads by request id and writes incoming data chunks to local files.
    /// </summary>
    class DownloadManager
    {
        class DownloadRequestInfo
        {
            public bool IsSync;
            public int RequestId;
            public string RemotePath;
            public string LocalPath;
            public Stream Stream;
            public DownloadResult Result;
            public DateTimeEx StartTime = DateTimeEx.Now;
            public DateTimeEx LastTime = DateTimeEx.Now;
        }

        ClientAPI.Client m_client;

        Dictionary<int, DownloadRequestInfo> m_requests = new Dictionary<int, DownloadRequestInfo>();

        object m_syncObject = new object();

        EventHandler<DownloadFinishEventArgs> e_downloadFinish;

        public DownloadManager(ClientAPI.Client client)
        {
            m_client = client;

            m_client.DownloadDataReceived += new EventHandler<DownloadDataReceivedEventArgs>(m_client_DownloadDataReceived);
        }

        public event EventHandler<DownloadFinishEventArgs> DownloadFinish
        {
            add { e_downloadFinish += value; }
            remove { e_downloadFinish -= value; }
        }

        protected virtual void OnDownloadFinish(DownloadFinishEventArgs e)
        {
            if (e_downloadFinish != null)
                e_downloadFinish(this, e);
        }

        /// <summary>
        /// Blocks the calling thread until the request finishes, polling every 10 ms.
        /// </summary>
        public DownloadResult DownloadFile(DownloadFileTypes fileType, string remotePath, string localPath)
        {
            DownloadRequestInfo info = new DownloadRequestInfo();
            info.IsSync = true;
            info.LocalPath = localPath;
            info.RemotePath = remotePath;

            // The id is taken, registered and sent under one lock so a data event cannot arrive
            // for an id that is not yet in the dictionary.
            using (LockManager.Lock(m_syncObject))
            {
                info.RequestId = m_client.GetNextRequestID();
                m_requests.Add(info.RequestId, info);

                m_client.DownloadRequest(info.RequestId, fileType, new List<string>(new string[] { info.RemotePath }));
            }

            while (info.Result == null)
            {
                // The timeout counts from LastTime, which each data chunk refreshes, so a download
                // is given up 60 seconds after the request or its last data chunk.
                if ((DateTimeEx.Now - info.LastTime).TotalSeconds > 60)
                {
                    finish(info, false, string.Format("Timeout", Path.GetFileName(info.RemotePath)));
                    break;
                }
                Thread.Sleep(10);
            }
            return info.Result;
        }

        public void DownloadCancel(int requestId)
        {
            DownloadRequestInfo info = null;
            using (LockManager.Lock(m_syncObject))
            {
                m_requests.TryGetValue(requestId, out info);
            }
            if (info != null)
            {
                finish(info, false, string.Format("Canceled", Path.GetFileName(info.RemotePath)));
            }
        }

        internal void Stop()
        {
            using (LockManager.Lock(m_syncObject))
            {
                // A copy is iterated because finish removes entries from the dictionary.
                foreach (DownloadRequestInfo info in new List<DownloadRequestInfo>(m_requests.Values))
                {
                    finish(info, false, string.Format("Canceled", Path.GetFileName(info.RemotePath)));
                }
            }
        }

        private void m_client_DownloadDataReceived(object sender, DownloadDataReceivedEventArgs e)
        {
            DownloadRequestInfo info = null;
            using (LockManager.Lock(m_syncObject))
            {
                m_requests.TryGetValue(e.RequestId, out info);
            }
            // Events for unknown or already-finished requests are ignored.
            if (info == null)
                return;

            switch (e.Command)
            {
                case CommandEnum.DownloadFileStart:
                    try
                    {
                        info.Stream = File.Create(info.LocalPath);
                    }
                    catch (Exception ex)
                    {
                        finish(info, false, ex.Message);
                    }
                    break;
                case CommandEnum.DownloadFileFinish:
                    // The finish packet carries a success flag followed by a message string, read
                    // in that order.
                    bool success = e.Reader.ReadBoolean();
                    string message = e.Reader.ReadString();
                    finish(info, success, message);
                    break;

                case CommandEnum.DownloadData:
                    info.LastTime = DateTimeEx.Now;
                    try
                    {
                        int count = e.Reader.ReadInt32();
                        // Chunks that arrive before the file is created, or after a failed create,
                        // are dropped.
                        if (count > 0 && info.Stream != null)
                            info.Stream.Write(e.Reader.ReadBytes(count), 0, count);
                    }
                    catch (Exception ex)
                    {
                        finish(info, false, ex.Message);
                    }
                    break;

            }
        }

        /// <summary>
        /// Sets Result first, which releases the waiting loop in DownloadFile, then closes the
        /// stream and removes the partial file on failure.
        /// </summary>
        private void finish(DownloadRequestInfo info, bool success, string message)
        {
            info.Result = new DownloadResult(success, message, info.RemotePath, info.LocalPath);

            using (LockManager.Lock(m_syncObject))
            {
                m_requests.Remove(info.RequestId);
            }

            if (info.Stream != null)
            {
                try
                {
                    info.Stream.Close();
                }
                catch
                {

                }
                info.Stream = null;
            }

            if (!success && File.Exists(info.LocalPath))
            {
                try
                {
                    File.Delete(info.LocalPath);
                }
                catch { }

            }
            // Only synchronous requests raise DownloadFinish.
            if (info.IsSync)
            {
                OnDownloadFinish(new DownloadFinishEventArgs(info.RequestId, info.Result));
            }
        }
    }

    /// <summary>
    /// Immutable outcome of one download.
    /// </summary>
    public class DownloadResult
    {
        bool m_success;
        string m_message;
        string m_remotePath;
        string m_localPath;

        public DownloadResult(bool success, string message, string remotePath, string localPath)
        {
            m_success = success;
            m_message = message;
            m_remotePath = remotePath;
            m_localPath = localPath;
        }

        public bool Success
        {
            get
            {
                return m_success;
            }
        }

        public string Message
        {
            get
            {
                return m_message;
            }
        }

        public string RemotePath
        {
            get
            {
                return m_remotePath;
            }
        }

        public string LocalPath
        {
            get
            {
                return m_localPath;
            }
        }
    }

    public class DownloadFinishEventArgs : EventArgs
    {
        int m_requestId;
        DownloadResult m_result;

        public DownloadFinishEventArgs(int requestId, DownloadResult result)
        {
            m_requestId = requestId;
            m_result = result;
        }

        public int RequestId
        {
            get
            {
                return m_requestId;
            }
        }

        public DownloadResult Result
        {
            get
            {
                return m_result;
            }
        }

    }
}
