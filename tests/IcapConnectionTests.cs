/*
 * Tests IcapConnection directly against a running c-icap, checking the OPTIONS handshake, connect
 * failures, echoed scans and the recovery after a FILEMOD rejection. Each test makes its files in
 * a fresh temporary folder with fnMakeFiles and wraps its connection in using, so the socket
 * closes when the test ends.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Xunit;

using IcapClientDll;

namespace IcapClientTests {
    /// <summary>
    /// Runs against c-icap's echo service on 127.0.0.1:1344, as .ci/run starts it.
    /// </summary>
    public class IcapConnectionTests {
        const string strHost = "127.0.0.1";
        const int iPort = 1344;

        /// <summary>
        /// Each call makes a new random folder, and each file's bytes count 0 to 255 and wrap,
        /// because the byte cast keeps the low 8 bits: byte 256 is 0 and byte 300 is 44.
        /// </summary>
        static List<string> fnMakeFiles(params int[] sizes) {
            string strFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(strFolder);
            return sizes.Select((iSize, i) => {
                string strPath = Path.Combine(strFolder, $"file{i}.bin");
                File.WriteAllBytes(strPath, Enumerable.Range(0, iSize).Select(b => (byte)b).ToArray());
                return strPath;
            }).ToList();
        }

        [Fact]
        public void Options_ConnectsAndReturnsMethods() {
            // The method argument is unused by the constructor, and a timeout of -1 lets the
            // socket wait without limit.
            using (IcapConnection connection = new IcapConnection(strHost, iPort, "echo", "", -1)) {
                Assert.True(connection.IsConnected, connection.Error);
                string strOptions = connection.fnGetServerOptions();
                Assert.StartsWith("ICAP/1.0 200", strOptions);
                Assert.Contains("Methods: RESPMOD, REQMOD", strOptions);
            }
        }

        [Fact]
        public void UnusedPortOrUnknownService_LeavesNotConnectedWithError() {
            // Binding port 0 lets the system pick a free port; stopping the listener leaves
            // nothing there, so the connect is refused and the constructor records the socket
            // error.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int iUnusedPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            using (IcapConnection connection = new IcapConnection(strHost, iUnusedPort, "echo", "", -1)) {
                Assert.False(connection.IsConnected);
                Assert.NotEmpty(connection.Error);
                // A later OPTIONS call tries to connect again, fails the same way and returns an
                // empty string.
                Assert.Equal("", connection.fnGetServerOptions());
            }
            using (IcapConnection connection = new IcapConnection(strHost, iPort, "nosuchservice", "", -1)) {
                Assert.False(connection.IsConnected);
                // For an unknown service, the Error is the status line of the server's 404 answer.
                Assert.Contains("404", connection.Error);
            }
        }

        [Theory]
        [InlineData("RESPMOD")]
        [InlineData("REQMOD")]
        public void Scan_EchoesEachFile(string strMethod) {
            // A 10-byte file and a 100000-byte file both go over the same connection.
            List<string> filePaths = fnMakeFiles(10, 100000);
            using (IcapConnection connection = new IcapConnection(strHost, iPort, "echo", strMethod, -1)) {
                List<IcapResponse> responses = strMethod == "RESPMOD" ? connection.fnScanFiles_RESPMOD(filePaths) : connection.fnScanFiles_REQMOD(filePaths);
                Assert.Equal(2, responses.Count);
                for (int i = 0; i < 2; i++) {
                    string strText = responses[i].fnGetString("\n");
                    Assert.StartsWith($"{filePaths[i]}\nICAP/1.0 200", strText);
                    // The echo service returns the body unchanged, so the reported length equals
                    // the file size.
                    Assert.EndsWith($"\nBody length: {new FileInfo(filePaths[i]).Length} bytes\n", strText);
                    Assert.StartsWith($"{strMethod} icap://{strHost}:{iPort}/echo ICAP/1.0\r\n", responses[i].RequestPaylod);
                }
            }
        }

        [Fact]
        public void FileMod_ReportsBadRequestAndNextRequestIsAnswered() {
            List<string> filePaths = fnMakeFiles(300000);
            // The RESPMOD scan below succeeds only because fnSend opens a new socket when it sees
            // that the old one was closed.
            using (IcapConnection connection = new IcapConnection(strHost, iPort, "echo", "FILEMOD", -1)) {
                List<IcapResponse> responses = connection.fnScanFiles_FILEMOD(filePaths);
                // c-icap's echo service does not offer FILEMOD, so it answers 400.
                Assert.Contains("ICAP/1.0 400", responses.Single().fnGetString("\n"));
                // c-icap closed the connection after the 400.
                Assert.Contains("ICAP/1.0 200", connection.fnScanFiles_RESPMOD(filePaths).Single().fnGetString("\n"));
            }
        }
    }
}
