namespace ServerLib
{
    /// <summary>
    /// Header field sizes in bytes. They match CommandFlagsChecker.AdditionalHeaderLength.
    /// </summary>
    public static class HeaderProcessor
    {
        private const int HEADER_SIZE = 2;
        private const int SIZE_OF_DEBUG_IDX = 4;
        private const int SIZE_OF_LONG_COMMAND_LENGHT = 4;
        private const int SIZE_OF_SHORT_COMMAND_LENGHT = 2;
        private static uint debug_command_idx = 0;

        /// <summary>
        /// Makes tosend with room for the header and a body of length bytes, writes the header
        /// (long when the length needs it, with the next debug index unless the command asks for
        /// none) and returns its length: the body goes after it.
        /// </summary>
        public static int generateHeader(out byte[] tosend, ushort command, uint length)
        {
            if (length > ushort.MaxValue)
                command |= CommandFlagsChecker.CMD_CONST_LONG_COMMAND;
            int header_length = HEADER_SIZE + command.AdditionalHeaderLength();
            tosend = new byte[header_length + length];
            System.BitConverter.GetBytes(command).CopyTo(tosend, 0);
            if (command.IsLongCommand())
                System.BitConverter.GetBytes(length).CopyTo(tosend, HEADER_SIZE);
            else
                System.BitConverter.GetBytes((ushort)length).CopyTo(tosend, HEADER_SIZE);
            if (command.HasDebugIdx())
                System.BitConverter.GetBytes(debug_command_idx++).CopyTo(tosend, header_length - SIZE_OF_DEBUG_IDX);
            return header_length;
        }
    }
}
