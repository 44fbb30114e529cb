using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace IcapClientDll {
    /// <summary>
    /// An ICAP/1.0 client (RFC 3507) for one service of one server. It keeps one TCP connection
    /// and opens it again whenever the server has closed it, so every request gets its answer.
    /// </summary>
    public class IcapConnection : IDisposable {
        readonly string strHostname, strService;
        readonly int iPort, iTimeout;
        TcpClient tcpClient;
        BufferedStream streamRead;
        const string strClosedEarly = "The ICAP server closed the connection before its answer ended.";

        public string strOptionsRequestPayload { get; }
        public bool IsConnected { get; }
        public string Error { get; private set; } = "";

        /// <summary>
        /// Sends OPTIONS at once: the connection counts as made only when the service answers 200.
        /// The timeout, in milliseconds, goes to the socket as it is (-1 waits without limit).
        /// </summary>
        [SuppressMessage("Usage", "CA1801:Review unused parameters", Justification = "Each scan names its own method")]
        public IcapConnection(string hostname, int port, string service, string method, int timeout) {
            strHostname = hostname;
            iPort = port;
            strService = service;
            iTimeout = timeout;
            strOptionsRequestPayload = $"OPTIONS {fnServiceUri()} ICAP/1.0\r\nHost: {hostname}\r\nEncapsulated: null-body=0\r\n\r\n";
            string strAnswer = fnGetServerOptions();
            IsConnected = strAnswer.StartsWith("ICAP/1.0 200", StringComparison.Ordinal);
            if (!IsConnected && strAnswer.Length > 0) { Error = strAnswer.Split('\r')[0]; }
        }

        /// <summary>
        /// Returns the server's answer to OPTIONS, or "" with Error set when none could be read.
        /// </summary>
        public string fnGetServerOptions() {
            try {
                return fnSend(strOptionsRequestPayload, null, null).strIcapHeaders;
            } catch (Exception ex) when (ex is IOException || ex is SocketException) {
                Error = ex.Message;
                return "";
            }
        }

        public List<IcapResponse> fnScanFiles_RESPMOD(List<string> filePaths) => fnScanFiles("RESPMOD", filePaths);

        public List<IcapResponse> fnScanFiles_REQMOD(List<string> filePaths) => fnScanFiles("REQMOD", filePaths);

        public List<IcapResponse> fnScanFiles_FILEMOD(List<string> filePaths) => fnScanFiles("FILEMOD", filePaths);

        public void Dispose() {
            streamRead?.Dispose();
            tcpClient?.Close();
            tcpClient = null;
        }

        string fnServiceUri() => $"icap://{strHostname}:{iPort}/{strService}";

        /// <summary>
        /// One request a file. REQMOD carries the file as the body of an HTTP POST; RESPMOD and
        /// FILEMOD as the body of the HTTP response to a GET of it.
        /// </summary>
        List<IcapResponse> fnScanFiles(string strMethod, List<string> filePaths) {
            List<IcapResponse> responses = new List<IcapResponse>();
            foreach (string strFilePath in filePaths) {
                byte[] bytesFile = File.ReadAllBytes(strFilePath);
                string strUrl = "/" + Uri.EscapeDataString(Path.GetFileName(strFilePath));
                string strHttpHeaders, strEncapsulated;
                if (strMethod == "REQMOD") {
                    strHttpHeaders = $"POST {strUrl} HTTP/1.1\r\nHost: {strHostname}\r\nContent-Length: {bytesFile.Length}\r\n\r\n";
                    strEncapsulated = $"req-hdr=0, req-body={strHttpHeaders.Length}";
                } else {
                    string strHttpRequest = $"GET {strUrl} HTTP/1.1\r\nHost: {strHostname}\r\n\r\n";
                    strHttpHeaders = $"{strHttpRequest}HTTP/1.1 200 OK\r\nContent-Length: {bytesFile.Length}\r\n\r\n";
                    strEncapsulated = $"req-hdr=0, res-hdr={strHttpRequest.Length}, res-body={strHttpHeaders.Length}";
                }
                string strPayload = $"{strMethod} {fnServiceUri()} ICAP/1.0\r\nHost: {strHostname}\r\nAllow: 204\r\nEncapsulated: {strEncapsulated}\r\n\r\n{strHttpHeaders}";
                responses.Add(fnSend(strPayload, bytesFile, strFilePath));
            }
            return responses;
        }

        /// <summary>
        /// Sends a request, with the body chunked when there is one, and reads its answer.
        /// </summary>
        IcapResponse fnSend(string strPayload, byte[] bytesBody, string strFilePath) {
            // c-icap closes the connection after idle time: a socket that reads as ready with
            // nothing to read has been closed by the server.
            if (tcpClient == null || !tcpClient.Connected || (tcpClient.Client.Poll(0, SelectMode.SelectRead) && tcpClient.Client.Available == 0)) {
                Dispose();
                tcpClient = new TcpClient();
                tcpClient.Connect(strHostname, iPort);
                tcpClient.Client.ReceiveTimeout = tcpClient.Client.SendTimeout = iTimeout;
                streamRead = new BufferedStream(tcpClient.GetStream());
            }
            MemoryStream streamRequest = new MemoryStream();
            fnWriteAscii(streamRequest, strPayload);
            if (bytesBody != null) {
                if (bytesBody.Length > 0) {
                    fnWriteAscii(streamRequest, $"{bytesBody.Length:X}\r\n");
                    streamRequest.Write(bytesBody, 0, bytesBody.Length);
                    fnWriteAscii(streamRequest, "\r\n");
                }
                fnWriteAscii(streamRequest, "0\r\n\r\n");
            }
            // The answer is read while the request is written, since the server may send back
            // a body before it has read all of ours.
            NetworkStream streamWrite = tcpClient.GetStream();
            Task taskWrite = Task.Run(() => streamWrite.Write(streamRequest.GetBuffer(), 0, (int)streamRequest.Length));
            string strIcapHeaders = fnReadHead();
            string strHttpHeaders = "";
            long lBodyLength = 0;
            // The body's offset in Encapsulated is the length of the HTTP headers before it.
            Match match = Regex.Match(strIcapHeaders, @"^Encapsulated:.*\b(req|res|opt|null)-body=(\d+)", RegexOptions.Multiline | RegexOptions.IgnoreCase);
            if (match.Success) {
                strHttpHeaders = Encoding.ASCII.GetString(fnReadBytes(int.Parse(match.Groups[2].Value))).TrimEnd();
                if (!match.Groups[1].Value.Equals("null", StringComparison.OrdinalIgnoreCase)) {
                    for (int iChunk; (iChunk = Convert.ToInt32(fnReadLine().Split(';')[0].Trim(), 16)) > 0; fnReadLine()) {
                        lBodyLength += fnReadBytes(iChunk).Length;
                    }
                    fnReadHead();
                }
            }
            try {
                taskWrite.Wait();
            } catch (AggregateException) {
                // The server answered before it read the whole request (c-icap's 400 to FILEMOD)
                // and closed the connection: the answer is what counts.
            }
            // The server may not have closed yet when the next request would be sent.
            if (Regex.IsMatch(strIcapHeaders, @"^Connection:\s*close", RegexOptions.Multiline | RegexOptions.IgnoreCase)) { Dispose(); }
            return new IcapResponse(strFilePath, strPayload, strIcapHeaders, strHttpHeaders, lBodyLength);
        }

        static void fnWriteAscii(Stream stream, string strText) {
            byte[] bytes = Encoding.ASCII.GetBytes(strText);
            stream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// Reads lines up to the empty one that ends a head, and returns them without it.
        /// </summary>
        string fnReadHead() {
            StringBuilder sbHead = new StringBuilder();
            for (string strLine; (strLine = fnReadLine()).Length > 0;) {
                sbHead.Append(strLine).Append("\r\n");
            }
            return sbHead.ToString().TrimEnd();
        }

        string fnReadLine() {
            List<byte> bytesLine = new List<byte>();
            for (int i; (i = streamRead.ReadByte()) != '\n'; bytesLine.Add((byte)i)) {
                if (i < 0) { throw new EndOfStreamException(strClosedEarly); }
            }
            return Encoding.ASCII.GetString(bytesLine.ToArray()).TrimEnd('\r');
        }

        byte[] fnReadBytes(int iCount) {
            byte[] bytes = new byte[iCount];
            for (int iRead = 0, i; iRead < iCount; iRead += i) {
                if ((i = streamRead.Read(bytes, iRead, iCount - iRead)) == 0) {
                    throw new EndOfStreamException(strClosedEarly);
                }
            }
            return bytes;
        }
    }
}
