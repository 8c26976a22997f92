using System.IO;

namespace DORDAVIO.Serialization
{
    /// <summary>
    /// Base of the readers: holds the stream an object graph is read from.
    /// </summary>
    public abstract class DORDAVIOReader
    {
        protected Stream stream;
        protected BinaryReader reader;

        protected DORDAVIOReader() : this(new MemoryStream()) { }
        protected DORDAVIOReader(byte[] bytes) : this(new MemoryStream(bytes)) { }
        protected DORDAVIOReader(string file_name) : this(new MemoryStream(File.ReadAllBytes(file_name))) { }
        protected DORDAVIOReader(MemoryStream stream)
        {
            this.stream = stream;
            reader = new BinaryReader(stream);
        }

        public abstract object read();
        public abstract T read<T>();
    }
}
