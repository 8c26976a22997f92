/*
 * Builds a little-endian binary message in memory through a BinaryWriter over a MemoryStream. Each
 * write method passes one value on to the writer, and memoryStream exposes the stream so the
 * written bytes can be taken out; clear truncates it to zero length so the same object can be
 * reused.
 */
using System.IO;
using System.Text;

public class ByteArray
{

		private MemoryStream	ms;
		private BinaryWriter	writer;



		public ByteArray()
		{
			ms = new MemoryStream();
			writer = new BinaryWriter( ms );
		}

		public void clear()
		{
			ms.SetLength( 0 );
		}

		public MemoryStream memoryStream()
		{
			return ms;
		}

		public void writeByte( byte val )
		{
			writer.Write( val );
		}

		public void writeSignedByte( sbyte val )
		{
			writer.Write( val );
		}

		public void writeShort( short val )
		{
			writer.Write( val );
		}

		public void writeUnsignedShort( ushort val )
		{
			writer.Write( val );
		}

		public void writeInt( int val )
		{
			writer.Write( val );
		}

		public void writeUnsignedInt( uint val )
		{
			writer.Write( val );
		}

		public void writeLong( long val )
		{
			writer.Write( val );
		}

		public void writeUnsignedLong( ulong val )
		{
			writer.Write( val );
		}

		public void writeFloat( float val )
		{
			writer.Write( val );
		}

		public void writeBytes( byte[] bytes, int index, int count )
		{
			writer.Write( bytes, index, count );
		}

		public void writeBool( bool val )
		{
			writer.Write( val );
		}

		/// <summary>
		/// A string is written as a 16-bit byte count, its UTF-8 bytes, then a 16-bit zero; for
		/// example, "ab" takes 2 + 2 + 2 = 6 bytes.
		/// </summary>
		public void writeString( string s )
		{
			var bytes = Encoding.UTF8.GetBytes( s );
			writeShort( (short) bytes.Length );
			writer.Write( bytes, 0, bytes.Length );
			writeShort( 0 );
		}

		/// <summary>
		/// Uses BinaryWriter's own length-prefixed string format, which differs from the layout
		/// writeString produces.
		/// </summary>
		private void writeUTF( string s )
		{
			writer.Write( s );
		}


}
