/*
 * Declares a test class whose constructor and runTests have empty bodies.
 */
using System.Net.Sockets;

namespace ServerLib
{
    class ServerLibTest
    {
        public ServerLibTest()
        {
        }

        public static void runTests()
        {
        }
    }
}
