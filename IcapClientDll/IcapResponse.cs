using System;
using System.Collections.Generic;

namespace IcapClientDll {
    /// <summary>
    /// One file's request and the ICAP server's answer to it.
    /// </summary>
    public class IcapResponse {
        readonly string strFilePath, strHttpHeaders;
        readonly long lBodyLength;
        internal readonly string strIcapHeaders;

        /// <summary>
        /// The request as sent, up to the file's bytes.
        /// </summary>
        public string RequestPaylod { get; }

        internal IcapResponse(string strFilePath, string strRequestPayload, string strIcapHeaders, string strHttpHeaders, long lBodyLength) {
            this.strFilePath = strFilePath;
            RequestPaylod = strRequestPayload;
            this.strIcapHeaders = strIcapHeaders;
            this.strHttpHeaders = strHttpHeaders;
            this.lBodyLength = lBodyLength;
        }

        /// <summary>
        /// The file's path, the ICAP status line and headers, the encapsulated HTTP headers and
        /// the returned body's length, a line each, every line ended by the separator.
        /// </summary>
        public string fnGetString(string separator) {
            List<string> lines = new List<string> { strFilePath };
            lines.AddRange((strIcapHeaders + "\r\n" + strHttpHeaders).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries));
            lines.Add($"Body length: {lBodyLength} bytes");
            return string.Join(separator, lines) + separator;
        }
    }
}
