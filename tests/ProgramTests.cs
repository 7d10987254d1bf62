/*
 * Checks that display names map to short codes and that unknown or wrongly cased names throw, then
 * runs Main twice: once for its error exits with Console.Error captured, and once for a full
 * translation against a local Python server that is reached through the default web proxy. Each
 * test saves process-wide settings and restores them in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace POAutoTranslate.Tests
{
    // Main writes to the process-wide Console, so every test that calls it stays in this class,
    // whose tests xunit runs one at a time.
    public class ProgramTests
    {
        [Fact]
        public void LanguageNamesAreConvertedAndAnUnknownNameIsReported()
        {
            Assert.Equal("de", TranslateClient.GetShortLanguageString("German"));
            Assert.Equal("zh-TW", TranslateClient.GetShortLanguageString("ChineseTraditional"));
            Assert.Equal("sr", TranslateClient.GetShortLanguageString("Serbian (Latin)"));
            Assert.Equal("iw", TranslateClient.GetShortLanguageString("Hebrew"));
            Assert.Throws<KeyNotFoundException>(() => TranslateClient.GetShortLanguageString("Klingon"));
            Assert.Throws<KeyNotFoundException>(() => TranslateClient.GetShortLanguageString("french"));

            // The error text is checked only after the original writer is back in place.
            TextWriter oldError = Console.Error;
            StringWriter error = new StringWriter();
            Console.SetError(error);
            try
            {
                Assert.Equal(1, Program.Main(new[] { "English", "Klingon", "Hello" }));
                Assert.Equal(1, Program.Main(new[] { "English", "French" }));
            }
            finally
            {
                Console.SetError(oldError);
            }
            // The Klingon call fails at name conversion, and the two-argument call then fails the
            // count check, so both messages appear in that order.
            Assert.StartsWith("Unknown language: Klingon\nUsage: ", error.ToString());
        }

        [Fact]
        public void MainTranslatesEachPhraseThroughTheService()
        {
            // Port 0 lets the OS pick a free port; the listener is stopped so the script can bind
            // it.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Int32 iPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            // The path climbs four levels from the test output folder to reach the stubs folder.
            string sServer = Path.Combine(AppContext.BaseDirectory, "../../../../stubs/mymemory/server.py");
            Process server = Process.Start("python3", new[] { sServer, iPort.ToString() });

            IWebProxy oldProxy = WebRequest.DefaultWebProxy;
            TextWriter oldOut = Console.Out;
            StringWriter output = new StringWriter();
            try
            {
                // Retries every 100 ms. Once iTry reaches 100, the filter no longer matches and
                // the SocketException fails the test.
                for (Int32 iTry = 0; ; iTry++)
                {
                    try
                    {
                        new TcpClient("127.0.0.1", iPort).Dispose();
                        break;
                    }
                    catch (SocketException) when (iTry < 100)
                    {
                        System.Threading.Thread.Sleep(100);
                    }
                }
                WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + iPort);
                Console.SetOut(output);
                // The empty phrase is expected to print as an empty line.
                Assert.Equal(0, Program.Main(new[] { "English", "French", "Close window", "Save & exit", "" }));
            }
            finally
            {
                Console.SetOut(oldOut);
                WebRequest.DefaultWebProxy = oldProxy;
                server.Kill();
                server.WaitForExit();
            }
            Assert.Equal("Fermer la fenêtre\nEnregistrer & quitter\n\n", output.ToString());
        }
    }
}
