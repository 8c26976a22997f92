using System.IO;

namespace DORDAVIO.Serialization
{
    /// <summary>
    /// Base of the writers: holds the stream an object graph is written to.
    /// </summary>
    public abstract class DORDAVIOWriter
    {
        protected Stream stream;
        protected BinaryWriter writer;

        protected DORDAVIOWriter() : this(new MemoryStream()) { }
        protected DORDAVIOWriter(byte[] bytes) : this(new MemoryStream(bytes)) { }
        protected DORDAVIOWriter(MemoryStream stream)
        {
            this.stream = stream;
            writer = new BinaryWriter(stream);
        }
    }
}
