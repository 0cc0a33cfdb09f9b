/*
 * Runs a console check of the native library. It connects first and, if the call returns success
 * or authorized, it reads the status, begins an event, reads the status again, ends the event,
 * calls Upgrade and disconnects. Each step is five seconds after the previous one. Any other
 * connect result is printed as an error and the program exits.
 */
using System;

using ConsoleApplication1.DllReader;

namespace bravoTix
{
    class Program
    {
        static void Main(string[] args)
        {
            // The whole run depends on this return code. The later calls happen only when it is 0
            // or 5.
            Int32 result = quabeTixDllReader.ConnectToIntelADP(0x11111111, 0x11111111, 0x11111111, 0x11111111, "11111111-1111-1111-1111-111111111111");
            switch (result)
            {
                // Both success (0) and authorized (5) count as connected and share the same block.
                case (int)quabeTixDllReader.connResults.BKNO_SUCCESS:
                case (int)quabeTixDllReader.connResults.BKNO_AUTHORIZED:
                    {
                        Console.WriteLine("SUCCESS");
                        System.Threading.Thread.Sleep(5000);
                        // Only 5 prints "Authorized". Any other status goes through
                        // GetErrorMessage, so a status of 0 prints "Unknown Error.".
                        Int32 authResult = quabeTixDllReader.GetIntelADPStatus();
                        Console.WriteLine("\n\nCurrent authorization status is: " + (authResult == (int)quabeTixDllReader.connResults.BKNO_AUTHORIZED ? "Authorized" : quabeTixDllReader.GetErrorMessage(authResult)));
                        System.Threading.Thread.Sleep(5000);
                        // BeginIntelEvent is called before EndIntelEvent, and the status is read
                        // again between the two calls.
                        Int32 evtResult = quabeTixDllReader.BeginIntelEvent();
                        Console.WriteLine(evtResult == (int)quabeTixDllReader.connResults.BKNO_SUCCESS ? "Begin Recording..." : quabeTixDllReader.GetErrorMessage(evtResult));
                        System.Threading.Thread.Sleep(5000);
                        authResult = quabeTixDllReader.GetIntelADPStatus();
                        Console.WriteLine("\n\nCurrent authorization status is: " + (authResult == (int)quabeTixDllReader.connResults.BKNO_AUTHORIZED ? "Authorized" : quabeTixDllReader.GetErrorMessage(authResult)));
                        System.Threading.Thread.Sleep(5000);
                        evtResult = quabeTixDllReader.EndIntelEvent();
                        Console.WriteLine(evtResult == (int)quabeTixDllReader.connResults.BKNO_SUCCESS ? "End Recording." : quabeTixDllReader.GetErrorMessage(evtResult));
                        System.Threading.Thread.Sleep(5000);
                        // The Upgrade result reuses authResult and is tested against success (0),
                        // not authorized. On 0 the program still prints "Authorized".
                        authResult = quabeTixDllReader.Upgrade(0x22222222, 0x33333333, 0x44444444, 0x55555555);
                        Console.WriteLine("\n\nPerforming test Upgrade status is: " + (authResult == (int)quabeTixDllReader.connResults.BKNO_SUCCESS ? "Authorized" : quabeTixDllReader.GetErrorMessage(authResult)));
                        System.Threading.Thread.Sleep(5000);
                        // DisconnectFromIntel is only reached on the connected path. The failure
                        // branch never calls it.
                        quabeTixDllReader.DisconnectFromIntel();
                        Console.WriteLine("\n\nDisonnected");
                        break;
                    }
                // Catches every other connect result, including -1 and -10, and prints its mapped
                // message.
                default:
                    {
                        Console.WriteLine(quabeTixDllReader.GetErrorMessage(result));
                        Console.WriteLine("Closing Test Application...");
                        // The process ends right after this pause, so the message stays on screen
                        // for five seconds first.
                        System.Threading.Thread.Sleep(5000);
                        break;
                    }
            }
        }
    }
}
