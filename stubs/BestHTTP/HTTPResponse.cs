// Stand-in for BestHTTP (BestHTTP.HTTPResponse, HTTPRange): status, headers, body bytes and the streamed fragments of a response.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace BestHTTP
{
    public class HTTPResponse
    {
        private readonly Dictionary<string, List<string>> _headers;
        private readonly List<byte[]> _fragments = new List<byte[]>();
        private Texture2D _texture;

        internal HTTPResponse(int statusCode, string message, Dictionary<string, List<string>> headers)
        {
            StatusCode = statusCode;
            Message = message;
            _headers = headers;
        }

        public int StatusCode { get; private set; }
        public string Message { get; private set; }
        public bool IsSuccess
        {
            get { return (StatusCode >= 200 && StatusCode < 300) || StatusCode == 304; }
        }
        public byte[] Data { get; internal set; }
        public bool IsStreamingFinished { get; internal set; }

        public string DataAsText
        {
            get { return Data == null ? null : Encoding.UTF8.GetString(Data); }
        }

        public Texture2D DataAsTexture2D
        {
            get
            {
                if (Data == null)
                    return null;
                if (_texture == null)
                {
                    _texture = new Texture2D(0, 0);
                    _texture.LoadImage(Data);
                }
                return _texture;
            }
        }

        // The fragments received since the last call, or null when there are none.
        public List<byte[]> GetStreamedFragments()
        {
            lock (_fragments)
            {
                if (_fragments.Count == 0)
                    return null;
                var result = new List<byte[]>(_fragments);
                _fragments.Clear();
                return result;
            }
        }

        internal void AddFragment(byte[] fragment)
        {
            lock (_fragments)
                _fragments.Add(fragment);
        }

        public List<string> GetHeaderValues(string name)
        {
            List<string> values;
            return _headers.TryGetValue(name.ToLowerInvariant(), out values) ? values : null;
        }

        public bool HasHeaderWithValue(string headerName, string value)
        {
            List<string> values = GetHeaderValues(headerName);
            if (values == null)
                return false;
            foreach (string v in values)
            {
                if (string.Equals(v.Trim(), value, StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }

        // Reads the Content-Range header ("bytes first-last/length"); null when it is missing.
        public HTTPRange GetRange()
        {
            List<string> values = GetHeaderValues("content-range");
            if (values == null || values.Count == 0)
                return null;
            return HTTPRange.Parse(values[0]);
        }
    }

    public class HTTPRange
    {
        public int FirstBytePos { get; private set; }
        public int LastBytePos { get; private set; }
        public int ContentLength { get; private set; }
        public bool IsValid { get; private set; }

        internal static HTTPRange Parse(string header)
        {
            var range = new HTTPRange { FirstBytePos = -1, LastBytePos = -1, ContentLength = -1 };
            string text = header.Trim();
            if (text.StartsWith("bytes", StringComparison.OrdinalIgnoreCase))
                text = text.Substring(5).Trim();
            string[] parts = text.Split('/');
            int value;
            if (parts.Length == 2 && int.TryParse(parts[1], out value))
                range.ContentLength = value;
            string[] positions = parts[0].Split('-');
            int first, last;
            if (positions.Length == 2 && int.TryParse(positions[0], out first) && int.TryParse(positions[1], out last))
            {
                range.FirstBytePos = first;
                range.LastBytePos = last;
                range.IsValid = first <= last && (range.ContentLength < 0 || last < range.ContentLength);
            }
            return range;
        }
    }
}
