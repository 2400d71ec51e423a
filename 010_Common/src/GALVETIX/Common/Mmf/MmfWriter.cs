using System;
using System.IO.MemoryMappedFiles;
using System.Text;

namespace GALVETIX.Common.Mmf
{
    /// <summary>
    /// Writes one message into a named memory-mapped file: text length and data length (4 bytes
    /// each), the UTF-8 text, then the data. The map exists while the writer is open.
    /// </summary>
    public class MmfWriter : IDisposable
    {
        MemoryMappedFile m_file;

        public MmfWriter(string fileName, int capacity)
        {
            FileName = fileName;
            Capacity = capacity;
        }

        public string FileName { get; private set; }

        public int Capacity { get; private set; }

        public void Open()
        {
            m_file = MemoryMappedFile.CreateOrOpen(FileName, Capacity);
        }

        public void Write(string str, byte[] data)
        {
            var strBytes = string.IsNullOrEmpty(str) ? new byte[0] : Encoding.UTF8.GetBytes(str);
            data = data ?? new byte[0];
            using (var view = m_file.CreateViewAccessor(0, Capacity))
            {
                view.Write(0, strBytes.Length);
                view.Write(4, data.Length);
                view.WriteArray(8, strBytes, 0, strBytes.Length);
                view.WriteArray(8 + strBytes.Length, data, 0, data.Length);
            }
        }

        public void Close()
        {
            m_file?.Dispose();
            m_file = null;
        }

        public void Dispose()
        {
            Close();
        }
    }
}
