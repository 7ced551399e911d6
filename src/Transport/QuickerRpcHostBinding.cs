using System;
using System.Collections.Generic;

namespace QuickerRpc.Transport
{
    /// <summary>
    /// The verified host of one connection and the capabilities it declares.
    /// </summary>
    public sealed class QuickerRpcHostBinding
    {
        private readonly HashSet<string> capabilities;

        public QuickerRpcHostBinding(IEnumerable<string> capabilities)
        {
            this.capabilities = new HashSet<string>(capabilities, StringComparer.Ordinal);
        }

        public bool Supports(string capability) => capabilities.Contains(capability);
    }
}
