using System;

namespace QuickerRpc.Transport
{
    /// <summary>
    /// A client-side refusal or failure of the gate; Code is the same string a host-side refusal
    /// carries in its error data.
    /// </summary>
    public sealed class QuickerRpcClientException : Exception
    {
        public QuickerRpcClientException(string code, string message) : base(message)
        {
            Code = code;
        }

        public string Code { get; }
    }
}
