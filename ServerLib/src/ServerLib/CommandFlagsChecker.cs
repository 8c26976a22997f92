/*
 * Extension methods that read the flag bits packed into the top four bits of a 16-bit command
 * code, strip them, and give the header size those flags imply.
 */
namespace ServerLib
{
    using System;

    internal static class CommandFlagsChecker
    {
        internal const UInt16 CMD_CONST_LONG_COMMAND = 0x8000;
        internal const UInt16 CMD_CONST_DONT_HAVE_DEBUG_IDX = 0x4000;
        private const UInt16 CMD_CONST_CHECK_NO_CMD3 = 0x2000;
        private const UInt16 CMD_CONST_CHECK_NO_CMD4 = 0x1000;
        private const UInt16 CMD_NO_FLAGS_MASK = 0xFFF;

        internal static bool IsLongCommand(this UInt16 command)
        {
            return (command & CMD_CONST_LONG_COMMAND) != 0;
        }

        internal static bool HasDebugIdx(this UInt16 command)
        {
            // This flag is a negative one: the debug index is present when bit 0x4000 is clear.
            return (command & CMD_CONST_DONT_HAVE_DEBUG_IDX) == 0;
        }

        /// <summary>
        /// 0x2000 and 0x1000 are never set in a sound header.
        /// </summary>
        internal static bool HasNoCheckBits(this UInt16 command)
        {
            return (command & (CMD_CONST_CHECK_NO_CMD3 | CMD_CONST_CHECK_NO_CMD4)) == 0;
        }

        internal static UInt16 NoFlagsCommand(this UInt16 command)
        {
            return (UInt16)(command & CMD_NO_FLAGS_MASK);
        }

        /// <summary>
        /// Gives the bytes after the 2-byte command: 4 for the length of a long command or 2
        /// otherwise, plus 4 for a debug index. E.g. 0x8005 gives 4 + 4 = 8, and 0x4005 gives 2 + 0
        /// = 2.
        /// </summary>
        internal static int AdditionalHeaderLength(this UInt16 command)
        {
            return (IsLongCommand(command) ? 4 : 2) +
                   (HasDebugIdx(command) ? 4 : 0);
        }
    }
}
