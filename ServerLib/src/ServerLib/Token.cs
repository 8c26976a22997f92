/*
 * Rebuilds whole commands from a received byte stream. addData appends bytes to a buffer.
 * processData walks that buffer, reads each command's 2-byte number and its length field, and
 * passes the number without flags, with a reader over the body, to the command processor. A
 * command whose bytes are not all in yet waits for the next processData call. A rejected header
 * empties the buffer and is reported through on_error, and makeDead stops processing at the next
 * command boundary.
 */
namespace ServerLib
{
    using System;
    using System.IO;

    /// <summary>
    /// Puts the received bytes back together into whole commands (header as CommandFlagsChecker
    /// describes) and hands each to the command processor.
    /// </summary>
    internal class Token
    {
        /// <summary>
        /// Gets the command number with its flags removed and a reader over that command's body
        /// only, not its header.
        /// </summary>
        public delegate void CommandProcessorDelegate(ushort command, MyBinaryReader bytes);

        public readonly byte qsock_id;
        private readonly CommandProcessorDelegate command_processor;
        private readonly Action<string> on_error;
        private readonly ushort max_command;
        private MemoryStream received = new MemoryStream();
        private bool is_dead;

        public Token(CommandProcessorDelegate command_processor, Action<string> on_error, ushort max_command, byte qsock_id)
        {
            this.command_processor = command_processor;
            this.on_error = on_error;
            this.max_command = max_command;
            this.qsock_id = qsock_id;
        }

        public void makeDead()
        {
            is_dead = true;
        }

        public void addData(byte[] buffer, int offset, int count)
        {
            received.Write(buffer, offset, count);
        }

        /// <summary>
        /// Processes every whole command received; a partial one waits for the next data. A broken
        /// header or a command above max_command drops what is buffered and is reported.
        /// </summary>
        public void processData(out bool error)
        {
            error = false;
            byte[] data = received.ToArray();
            int pos = 0;
            while (!is_dead && data.Length - pos >= 2)
            {
                ushort command = BitConverter.ToUInt16(data, pos);
                // A header fails when HasNoCheckBits is false or its flag-free number exceeds
                // max_command; everything buffered, later commands included, is then dropped,
                // while commands already handed on in this call stay handled.
                if (!command.HasNoCheckBits() || command.NoFlagsCommand() > max_command)
                {
                    error = true;
                    received = new MemoryStream();
                    on_error(string.Format("Token.processData()   qsock_id {0}   wrong command header 0x{1:X4}", qsock_id, command));
                    return;
                }
                int header_length = 2 + command.AdditionalHeaderLength();
                if (data.Length - pos < header_length)
                    break;
                // Long commands carry a 32-bit length and the others a 16-bit one, read right
                // after the 2-byte command number.
                long length = command.IsLongCommand() ? BitConverter.ToUInt32(data, pos + 2) : BitConverter.ToUInt16(data, pos + 2);
                // E.g. a 4-byte header, length 8 and 10 bytes left: 10 - 4 = 6 < 8, so the loop
                // stops and the bytes wait for more data.
                if (data.Length - pos - header_length < length)
                    break;
                byte[] body = new byte[length];
                Array.Copy(data, pos + header_length, body, 0, length);
                pos += header_length + (int)length;
                try
                {
                    command_processor(command.NoFlagsCommand(), new MyBinaryReader(body));
                }
                catch (Exception e)
                {
                    // A throwing processor is only logged, and the next command is still handled
                    // because pos has already moved past this one.
                    Dbg.logErr("Token.processData()   qsock_id {0}   command {1}: {2}", qsock_id, command.NoFlagsCommand(), e);
                }
            }
            // The unread tail, from pos on, becomes the new buffer.
            received = new MemoryStream();
            received.Write(data, pos, data.Length - pos);
        }
    }
}
