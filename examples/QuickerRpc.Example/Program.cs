/*
 * Runs a host wrapper and a client wrapper in one process, joined by a named pipe, and prints what
 * each step returns or throws. It pings, then calls CreateActionAsync two ways before any
 * handshake: through the client wrapper and straight through the raw proxy. It then fetches and
 * verifies the host session and binds it. Last, it calls CreateActionAsync again and makes a
 * settings write, printing either outcome.
 */
using System;
using System.IO.Pipes;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using QuickerRpc.Contracts.Rpc;
using QuickerRpc.Stubs;
using QuickerRpc.Transport;
using StreamJsonRpc;

namespace QuickerRpc.Example
{
    /// <summary>
    /// Joins a host wrapper and a client wrapper over a named pipe. The arguments are the
    /// capabilities that the stand-in host declares.
    /// </summary>
    internal static class Program
    {
        private static async Task Main(string[] args)
        {
            // Adding the process id keeps two runs from sharing a pipe name; the server allows one
            // instance only. Verify later checks the session's Endpoint against this same string.
            var endpoint = "quicker-rpc-example-" + Environment.ProcessId;
            var standIn = StandInQuickerRpcService.Create(endpoint, args);
            using (var serverPipe = new NamedPipeServerStream(endpoint, PipeDirection.InOut, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous))
            using (var clientPipe = new NamedPipeClientStream(".", endpoint, PipeDirection.InOut, PipeOptions.Asynchronous))
            {
                // Both ends must be connected before JsonRpc is attached to either stream, and
                // awaiting the two together lets the server wait and the client connect finish
                // each other.
                await Task.WhenAll(serverPipe.WaitForConnectionAsync(), clientPipe.ConnectAsync());
                JsonRpc.Attach(serverPipe, new QuickerRpcGuardedService(standIn.Service, server: true));
                var proxy = JsonRpc.Attach<IQuickerRpcService>(clientPipe);
                var client = new QuickerRpcGuardedService(proxy);

                Console.WriteLine("PingAsync: " + await client.PingAsync());
                try { await client.CreateActionAsync("Example action"); }
                catch (QuickerRpcClientException ex) { Console.WriteLine("CreateActionAsync before Bind: " + ex.Code); }
                // Goes through proxy directly, skipping the client wrapper, so a refusal comes
                // back from the host as a RemoteInvocationException whose ErrorData carries a
                // "code" field.
                try { await proxy.CreateActionAsync("Example action"); }
                catch (RemoteInvocationException ex) { Console.WriteLine("Host before its handshake: error " + ex.ErrorCode + ", " + ((JToken)ex.ErrorData)["code"]); }

                var session = await client.GetHostSessionAsync();
                // Verify throws unless the session's Endpoint equals the endpoint this process
                // created, so Bind only ever receives a binding for the connected host.
                client.Bind(QuickerRpcHostDiscovery.Verify(session, endpoint));
                Console.WriteLine("Bound to " + session.Endpoint + ", capabilities: " + (session.Capabilities.Count == 0 ? "none" : string.Join(", ", session.Capabilities)));

                await client.CreateActionAsync("Example action");
                var call = standIn.Calls.Last();
                // Leaves the last recorded argument out of the printout and prints missing values
                // as "null", so optional parameters left at their defaults still show.
                Console.WriteLine("Host recorded " + call.Member + "(" + string.Join(", ", call.Arguments.Take(call.Arguments.Length - 1).Select(a => a ?? "null")) + ")");
                try
                {
                    await client.SetSettingAsync("example.key", "on");
                    Console.WriteLine("SetSettingAsync: forwarded");
                }
                catch (QuickerRpcClientException ex) { Console.WriteLine("SetSettingAsync: " + ex.Code); }
            }
        }
    }
}
