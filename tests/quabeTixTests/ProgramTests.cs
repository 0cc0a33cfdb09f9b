/*
 * Runs two console programs' Main methods through reflection after setting the authorization flag
 * in quabeTix.dll, captures what they print, and compares the non-blank lines with the expected
 * text; a last test checks the result-code-to-message mapping directly.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Xunit;

namespace quabeTixTests
{
    /// <summary>
    /// Runs each program's own Main against the stand-in for quabeTix.dll. The stand-in's state and
    /// Console.Out belong to the whole process, so these tests stay in one class and run in turn.
    /// </summary>
    public class ProgramTests
    {
        /// <summary>
        /// The flag set here persists between tests, so each test sets it before running a program
        /// rather than relying on the previous value.
        /// </summary>
        [DllImport("quabeTix.dll")]
        private static extern void quabeTix_SetAuthorized(int authorized);

        static string RunMain(string assemblyName, string typeName)
        {
            // With these binding flags, GetMethod finds Main only if it is static and non-public.
            MethodInfo main = Assembly.Load(assemblyName).GetType(typeName)
                .GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
            // The original writer is kept so the finally block can restore it even if Main throws;
            // otherwise later output would go into a discarded StringWriter.
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                // Main is given an empty args array, and an exception from it reaches the test
                // wrapped in TargetInvocationException.
                main.Invoke(null, new object[] { new string[0] });
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString();
        }

        static string[] Lines(string output)
        {
            // Splitting on both characters handles \r\n endings and drops blank lines:
            // "SUCCESS\r\nDisonnected\r\n" gives { "SUCCESS", "Disonnected" }.
            return output.Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
        }

        [Fact]
        public void ConsoleApplication1ReportsUnpaidStore()
        {
            quabeTix_SetAuthorized(0);
            string output = RunMain("ConsoleApplication1", "ConsoleApplication1.Program");
            // This is the same text GetErrorMessage returns for code 6.
            Assert.Equal(new[] { "The Application is not Authorized in the AppStore" }, Lines(output));
        }

        [Fact]
        public void ConsoleApplication1ReportsAuthorizedStatus()
        {
            quabeTix_SetAuthorized(1);
            string output = RunMain("ConsoleApplication1", "ConsoleApplication1.Program");
            // The expected "Disonnected" must match the program's spelling exactly.
            Assert.Equal(new[] { "SUCCESS", "Current authorization status is: Authorized", "Disonnected" }, Lines(output));
        }

        [Fact]
        public void BravoTixClosesOnUnpaidStore()
        {
            quabeTix_SetAuthorized(0);
            string output = RunMain("bravoTix", "bravoTix.Program");
            // bravoTix prints a closing line after the error message, which ConsoleApplication1
            // does not.
            Assert.Equal(new[] { "The Application is not Authorized in the AppStore", "Closing Test Application..." }, Lines(output));
        }

        [Fact]
        public void BravoTixRunsWholeSessionWhenAuthorized()
        {
            quabeTix_SetAuthorized(1);
            string output = RunMain("bravoTix", "bravoTix.Program");
            // The authorization status is printed three times, during the initial check, the
            // recording and the upgrade.
            Assert.Equal(new[]
            {
                "SUCCESS",
                "Current authorization status is: Authorized",
                "Begin Recording...",
                "Current authorization status is: Authorized",
                "End Recording.",
                "Performing test Upgrade status is: Authorized",
                "Disonnected"
            }, Lines(output));
        }

        [Fact]
        public void GetErrorMessageMapsResultCodes()
        {
            // GetMethod without binding flags finds only public methods, and passing null as the
            // target requires it to be static.
            MethodInfo getErrorMessage = Assembly.Load("ConsoleApplication1")
                .GetType("ConsoleApplication1.DllReader.quabeTixDllReader").GetMethod("GetErrorMessage");
            Func<int, string> message = code => (string)getErrorMessage.Invoke(null, new object[] { code });
            Assert.Equal("Could not Innitialize the Application", message(1));
            Assert.Equal("No Client Available", message(2));
            Assert.Equal("The Client Agent version is incompatible", message(3));
            Assert.Equal("The Application is not Authorized in the AppStore", message(6));
            Assert.Equal("The Application is no longer Authorized in the AppStore", message(7));
            Assert.Equal("No Begin Event has been called", message(8));
            Assert.Equal("Connection with the Client Agent has timed out", message(9));
            Assert.Equal("The quabeTix ID is invalid", message(-10));
            // Code 5 is not among the codes mapped above, so it yields the fallback text.
            Assert.Equal("Unknown Error.", message(5));
        }
    }
}
