// Part of the server stand-ins (the OCR stand-in uses it too): reads a multipart/form-data body as the clients send it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Stubs
{
    public static class Multipart
    {
        /// <summary>Each part's file name and bytes, by the part's name.</summary>
        public static Dictionary<string, Tuple<string, byte[]>> Read(string contentType, byte[] body)
        {
            var parts = new Dictionary<string, Tuple<string, byte[]>>();
            string boundary = contentType.Split(';').Select(x => x.Trim())
                .First(x => x.StartsWith("boundary=")).Substring("boundary=".Length).Trim('"');
            byte[] delimiter = Encoding.ASCII.GetBytes("--" + boundary);
            byte[] headerEnd = Encoding.ASCII.GetBytes("\r\n\r\n");
            int start = IndexOf(body, delimiter, 0);
            while (start >= 0)
            {
                int headersStart = start + delimiter.Length + 2;
                int next = IndexOf(body, delimiter, headersStart);
                int bodyStart = IndexOf(body, headerEnd, headersStart);
                if (next < 0 || bodyStart < 0 || bodyStart > next)
                    break;
                string headers = Encoding.UTF8.GetString(body, headersStart, bodyStart - headersStart);
                bodyStart += headerEnd.Length;
                byte[] data = new byte[next - 2 - bodyStart];
                Array.Copy(body, bodyStart, data, 0, data.Length);
                parts[Parameter(headers, "name")] = Tuple.Create(Parameter(headers, "filename"), data);
                start = next;
            }
            return parts;
        }

        /// <summary>A quoted parameter of the Content-Disposition header, or null.</summary>
        private static string Parameter(string headers, string name)
        {
            Match match = Regex.Match(headers, "[; ]" + name + "=\"([^\"]*)\"");
            return match.Success ? match.Groups[1].Value : null;
        }

        private static int IndexOf(byte[] data, byte[] pattern, int from)
        {
            for (int i = from; i <= data.Length - pattern.Length; i++)
            {
                int j = 0;
                while (j < pattern.Length && data[i + j] == pattern[j])
                    j++;
                if (j == pattern.Length)
                    return i;
            }
            return -1;
        }
    }
}
