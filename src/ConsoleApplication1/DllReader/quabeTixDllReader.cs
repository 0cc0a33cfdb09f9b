/*
 * Declares entry points into the native quabeTix.dll and turns the integer codes those calls
 * return into readable console text. Callers invoke the extern methods directly, compare the
 * returned Int32 against the enum values, and pass any code they do not handle to GetErrorMessage.
 * The class holds no state of its own.
 */
using System;

using System.Runtime.InteropServices;

namespace ConsoleApplication1.DllReader
{
    /// <summary>
    /// P/Invoke declarations for the native quabeTix.dll plus a mapping from its integer result
    /// codes to console messages.
    /// </summary>
    class quabeTixDllReader
    {
        /// <summary>
        /// No CharSet is given on these imports, so the string argument of ConnectToIntelADP is
        /// marshaled with the default DllImport string marshaling.
        /// </summary>
        [DllImport("quabeTix.dll")]
        public extern static Int32 ConnectToIntelADP(UInt32 l1, UInt32 l2, UInt32 l3, UInt32 l4, string quabeTixID);

        [DllImport("quabeTix.dll")]
        public extern static Int32 GetIntelADPStatus();

        [DllImport("quabeTix.dll")]
        public extern static void DisconnectFromIntel();

        [DllImport("quabeTix.dll")]
        public extern static Int32 BeginIntelEvent();

        [DllImport("quabeTix.dll")]
        public extern static Int32 EndIntelEvent();

        [DllImport("quabeTix.dll")]
        public extern static Int32 Upgrade(UInt32 l1, UInt32 l2, UInt32 l3, UInt32 l4);

        /// <summary>
        /// The numeric values must match what the native calls return, because callers cast members
        /// to int and compare them with raw results.
        /// </summary>
        public enum connResults : int
        {
            BKNO_FAILURE = -1,
            BKNO_SUCCESS = 0,
            BKNO_NOT_INITIALIZED = 1,
            BKNO_NOT_AVAILABLE = 2,
            BKNO_INCOMPATIBLE_VERSION = 3,
            BKNO_ERR_DATA_TOO_BIG = 4,
            BKNO_AUTHORIZED = 5,
            BKNO_NOT_AUTHORIZED = 6,
            BKNO_AUTHORIZATION_EXPIRED = 7,
            BKNO_NO_APP_BEGIN_EVENT = 8,
            BKNO_TIME_OUT = 9
        }

        /// <summary>
        /// Holds a code outside the connResults range, which GetErrorMessage checks in its default
        /// branch.
        /// </summary>
        public enum quabeTixResults : int
        {
            BKNO_ID_FAILURE = -10
        }

        /// <summary>
        /// Maps a result code to a message through the switch. Codes with no case of their own,
        /// such as -1, 0, 4 and 5, fall to the default branch. For example, 9 gives the time-out
        /// text, -10 gives the invalid ID text, and 5 gives "Unknown Error.".
        /// </summary>
        public static string GetErrorMessage(Int32 result)
        {
            switch (result)
            {
                case (int)connResults.BKNO_NOT_INITIALIZED:
                    return "Could not Innitialize the Application";
                case (int)connResults.BKNO_NOT_AVAILABLE:
                    return "No Client Available";
                case (int)connResults.BKNO_NOT_AUTHORIZED:
                    return "The Application is not Authorized in the AppStore";
                case (int)connResults.BKNO_AUTHORIZATION_EXPIRED:
                    return "The Application is no longer Authorized in the AppStore";
                case (int)connResults.BKNO_INCOMPATIBLE_VERSION:
                    return "The Client Agent version is incompatible";
                case (int)connResults.BKNO_NO_APP_BEGIN_EVENT:
                    return "No Begin Event has been called";
                case (int)connResults.BKNO_TIME_OUT:
                    return "Connection with the Client Agent has timed out";
                default:
                    // Within the default branch, -10 is the only value that gets its own message.
                    // Every other unmatched code, including any value the native library adds
                    // later, returns "Unknown Error.".
                    if (result == (int)quabeTixResults.BKNO_ID_FAILURE)
                        return "The quabeTix ID is invalid";
                    else
                        return "Unknown Error.";
            }
        }
    }
}
