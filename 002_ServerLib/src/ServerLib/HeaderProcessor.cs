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
    }
}
