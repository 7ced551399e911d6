using System;
using QuickerRpc.Contracts.Rpc;

namespace QuickerRpc.Transport
{
    public static class QuickerRpcHostDiscovery
    {
        /// <summary>
        /// Accepts session info only from the host at the endpoint that was connected to, and
        /// returns its binding. A client hands the result to QuickerRpcGuardedService.Bind.
        /// </summary>
        public static QuickerRpcHostBinding Verify(QuickerRpcHostSessionInfo info, string endpoint)
        {
            if (info == null) throw new InvalidOperationException("The host returned no session info.");
            if (string.IsNullOrWhiteSpace(info.Endpoint)) throw new InvalidOperationException("The host session names no endpoint.");
            if (!string.Equals(info.Endpoint, endpoint, StringComparison.Ordinal))
                throw new InvalidOperationException("The host session belongs to endpoint " + info.Endpoint + ", not " + endpoint + ".");
            return new QuickerRpcHostBinding(info.Capabilities ?? Array.Empty<string>());
        }
    }
}
