using System;

namespace ConsoleApplication1
{
    class Program
    {
        static void Main(string[] args)
        {
        
        // The four ID words are widened to uint, matching the native signature; the returned int
        // is compared against connResults values, as is the status read further on.
        int result = ConnectToIntelADP(0x11111111, 0x11111111, 0x11111111, 0x11111111);

        // Check the overall connection result:
        // CAUTION: This is just callback result, which means that application sent 
        // auth request correctly and connected to the service. To check actual authentication 
        // result the app could request integral authentication status with special function.
        // This connection result doesn't affect or serve as current authentication status.
        if ((result == (int)connResults.BKNO_AUTHORIZED) || (result == (int)connResults.BKNO_SUCCESS))
        {
            //Result is Success
            Console.WriteLine("SUCCESS");

            // Wait for a while in order to make sure ADP channel is authorized
            System.Threading.Thread.Sleep(5000);

            //Now let's find out our current authorization status
            result = GetIntelADPStatus();

            // Check the result of our last query about connection status
            Console.WriteLine("\n\nCurrent authorization status is: " + 
                ((result == (int)connResults.BKNO_AUTHORIZED) ? "Authorized" : GetErrorMessage(result)));

            //let's sleep in order to see the connection is kept alive
            System.Threading.Thread.Sleep(5000);

            //let's disonnect from the ADP
            DisconnectFromIntel();

            // Printed unconditionally after the void disconnect call, since that call reports no
            // result.
            Console.WriteLine("\n\nDisonnected");
        }
        else
        {
               
            /*Result is failed so we are not authorized to use ADP-specific-content 
             * and must handle this accordingly*/
            Console.WriteLine(GetErrorMessage(result));     
        }

        }
        #region Results

        // Connection statuses
        enum connResults
        {
            /// <summary>
            /// Negative so it cannot collide with the non-negative status codes; GetErrorMessage
            /// has no case for it and reports it as "Unknown Error."
            /// </summary>
            BKNO_FAILURE = -1,

            // BKNO_SUCCESS/BKNO_AUTHORIZED mean that positive result is achieved.
            // Note: BKNO_SUCCESS is also used with no-ADP contents when no
            // authorization is required. In this case the status has no sense but
            // the overall problem status still means the SUCCESS since no authorization
            // can be failed on non-ADP content.
            BKNO_SUCCESS = 0,
            /// <summary>
            /// Declared after BKNO_SUCCESS but numbered 5, so the enum values are not in
            /// declaration order; Main treats both 0 and 5 as a successful connection.
            /// </summary>
            BKNO_AUTHORIZED = 5,

            // BKNO_NOT_INITIALIZED means that library has been initialized incorrectly
            BKNO_NOT_INITIALIZED = 1,

            // BKNO_NOT_AVAILABLE means that no client is available (maybe library is not included in a content container)
            BKNO_NOT_AVAILABLE = 2,
            
            // BKNO_INCOMPATIBLE_VERSION indicates that application wants to use incompatible functionality (e.g. ADP library 3.00+ was asked for ADP2(1.xx/2.xx) functionality)
            BKNO_INCOMPATIBLE_VERSION = 3,

            // BKNO_ERR_DATA_TOO_BIG is returned from quabeTixDRM_GetServerParameters() implementation within ADP
            BKNO_ERR_DATA_TOO_BIG = 4,

            // BKNO_NOT_AUTHORIZED code means no authorization is achieved but it doesn't mean the connection is not alive
            BKNO_NOT_AUTHORIZED = 6,

            // BKNO_AUTHORIZATION_EXPIRED means that connection and authorization
            // had been achieved but then something happened and authorization
            // had been lost.
            // Typical example of this is when network problem occurs.
            // This is the reason why application may have not got this result for
            // the first connection time but has to check later for this result.
            BKNO_AUTHORIZATION_EXPIRED = 7,

            //BKNO_NO_APP_BEGIN_EVENT means that client could not get App_Begin() event before timeout and it is supposed to close controller and progress is in the given "App_Begin() absence" mode
            BKNO_NO_APP_BEGIN_EVENT = 8

        }

        #endregion

        #region Error Message

        /// <summary>
        /// Maps a native result code to a console message; it never returns null because every
        /// path, including default, assigns errorMessage.
        /// </summary>
        static string GetErrorMessage(int result)
        {

            string errorMessage;

            // Only four codes get specific text; 0, 5, -1, 3, 4, 8 and any unlisted value all fall
            // to the default message.
            switch (result)
            {
                case (int)connResults.BKNO_NOT_INITIALIZED: errorMessage = "Could not Innitialize the Application"; break;

                case (int)connResults.BKNO_NOT_AVAILABLE: errorMessage = "No Client Available"; break;

                case (int)connResults.BKNO_NOT_AUTHORIZED: errorMessage = "The Application is not Authorized in the AppStore"; break;

                case (int)connResults.BKNO_AUTHORIZATION_EXPIRED: errorMessage = "The Application is no longer Authorized in the AppStore"; break;

                default: errorMessage = "Unknown Error."; break;

            }

            return errorMessage;
        }

        #endregion

        #region Dll Imports

        /// <summary>
        /// No CharSet or CallingConvention is given, so the default platform calling convention is
        /// used for all three imports; the DLL must be findable at run time or the first call
        /// throws DllNotFoundException.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("quabeTix.dll")]
        private static extern int ConnectToIntelADP(uint l1, uint l2, uint l3, uint l4);

        [System.Runtime.InteropServices.DllImport("quabeTix.dll")]
        private static extern int GetIntelADPStatus();

        /// <summary>
        /// Called only on the success path, so a failed connect is never followed by a disconnect.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("quabeTix.dll")]
        private static extern void DisconnectFromIntel();

        #endregion
    }
}
