/*
 * Streams data chunks for one request into a private temporary file, then keeps, moves or removes
 * that file. A ServerLoader opens its temp file when constructed. GetData, shaped as an event
 * handler, appends each ServerLoaderDataEventArgs whose RequestID matches the loader's own and
 * ignores the rest. The caller finishes with CloseFile, CopyAndCloseFile or DeleteFile, and each
 * of them disposes the stream. BeaconMapDownloadedEventArgs carries the outcome of a map download,
 * including an error text.
 */
using System;
using System.IO;

namespace BelneLin.Network.Map
{
	public class ServerLoaderDataEventArgs: EventArgs
	{
		private int m_requestId;
		private byte[] m_data;

		public int RequestID
		{
			get { return m_requestId; }
		}

		public byte[] Data
		{
			get { return m_data; }
		}

		public ServerLoaderDataEventArgs(int requestId, byte[] data)
		{
			m_requestId = requestId;
			m_data = data;
		}
	}
	public class BeaconMapDownloadedEventArgs : EventArgs
	{
		private string m_path = String.Empty;
		public string Path
		{
			get { return m_path; }
		}
		private string m_mapName = String.Empty;
		public string MapName
		{
			get { return m_mapName; }
		}
		private string m_error = String.Empty;
		public string Error
		{
			get { return m_error; }
			set { m_error = value; }
		}
		/// <summary>
		/// Both constructors assign this from bType, so callers never read the 1024 initializer.
		/// </summary>
		private int m_bType = 1024;
		public int MapType
		{
			get { return m_bType; }
		}
		private Guid m_mapGuid;
		public Guid MapGuid
		{
			get { return m_mapGuid; }
		}

		private int m_requestId;
		public int RequestID
		{
			get { return m_requestId; }
		}

		public BeaconMapDownloadedEventArgs(string mapName, int bType, Guid mapGuid, int requestId, string error)
		{
			m_mapName = mapName;
			m_error = error;
			m_bType = bType;
			m_mapGuid = mapGuid;
			m_requestId = requestId;
		}
		/// <summary>
		/// Path stays String.Empty unless this overload is used.
		/// </summary>
		public BeaconMapDownloadedEventArgs(string path, string mapName, int bType, Guid mapGuid, int requestId, string error)
			:this(mapName, bType, mapGuid, requestId, error)
		{
            m_path = path;
		}
	}
	public class ServerLoader
	{
		private static int m_clientRequestId = 1;

		public static int GetNextRequestID()
		{
			// Returns the counter's current value and then advances it; a returned value of
			// Int32.MaxValue is replaced by 0.
			int res = m_clientRequestId++;
			if (res == Int32.MaxValue)
				res = 0;

			return res;
		}

		private int m_requestId = 1;
		public int RequestID
		{
			get { return m_requestId; }
			set { m_requestId = value; }
		}
					   		
		private FileStream m_fileStream;

		public string TempFileName
		{
			get
			{
				if (m_fileStream != null)
					return m_fileStream.Name;

				return string.Empty;
			}
		}

		public ServerLoader(int requestId)
		{
			m_requestId = requestId;
			// Opened with FileShare.None, so no other handle can open the temp file until this
			// stream is disposed.
			m_fileStream = new FileStream(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), FileMode.Create, FileAccess.ReadWrite, FileShare.None);
		}
		public void GetData(object sender, ServerLoaderDataEventArgs e)
		{
			if (m_requestId != e.RequestID)
				return;

			// Chunks are appended in the order the matching events arrive; nothing here reorders
			// or deduplicates them.
			m_fileStream.Write(e.Data, 0, e.Data.Length);
		}

		public void CloseFile()
		{
			m_fileStream.Dispose();			
		}
		public bool CopyAndCloseFile(string filename, out string error)
		{
			bool res = false;
			error = "";
			try
			{
				// The stream is disposed first so its buffered data is flushed and the file is
				// released before it is copied and deleted.
				m_fileStream.Dispose();
				if (File.Exists(filename))
					File.Delete(filename);

				string path = Path.GetDirectoryName(filename);
				if (!Directory.Exists(path))
					Directory.CreateDirectory(path);

				File.Copy(m_fileStream.Name, filename);
				File.Delete(m_fileStream.Name);
				res = true;
			}
			catch (Exception ex)
			{
				// Any exception returns false with its message, including a failure to delete the
				// temp file after the copy already succeeded.
				error = ex.Message;
			}

			return res;
		}
		public void DeleteFile()
		{
			try
			{
				m_fileStream.Dispose();
				// Errors from disposing or deleting are swallowed, so a caller gets no signal if
				// the temp file remains.
				if (File.Exists(m_fileStream.Name))
					File.Delete(m_fileStream.Name);
			}
			catch{}
		}
	}
}
