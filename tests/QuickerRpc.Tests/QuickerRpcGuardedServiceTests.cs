/*
 * Tests QuickerRpcGuardedService in two roles: as a client wrapper around an IQuickerRpcService,
 * and as a host attached to one end of an in-memory stream pair, with a StreamJsonRpc proxy on the
 * other end. Each test builds a StandInQuickerRpcService and compares what reached its Calls queue
 * with what the wrapper refused. Reflection over the interface drives the broad tests: Arguments
 * and Value build the inputs, and Call unwraps the result. Refusal turns both the client-side and
 * the host-side refusal into one code string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Nerdbank.Streams;
using Newtonsoft.Json.Linq;
using QuickerRpc.Contracts.Rpc;
using QuickerRpc.Stubs;
using QuickerRpc.Transport;
using StreamJsonRpc;
using Xunit;

namespace QuickerRpc.Tests
{
    public class QuickerRpcGuardedServiceTests
    {
        /// <summary>
        /// The tests pass this to both the service and Verify; a later test shows Verify refusing
        /// the uppercased form, so the comparison is case-sensitive.
        /// </summary>
        private const string Endpoint = "quicker-rpc-tests";
        /// <summary>
        /// The gated list and the refused list are both built by walking this one array, so their
        /// orders can be compared directly.
        /// </summary>
        private static readonly MethodInfo[] Members = typeof(IQuickerRpcService).GetMethods();
        /// <summary>
        /// xUnit creates a new test-class instance for each fact, so this counter restarts at zero
        /// in every test.
        /// </summary>
        private int next;

        /// <summary>
        /// Arguments for a member, each a value that no other argument in the test has had.
        /// </summary>
        private object[] Arguments(MethodInfo member, CancellationToken token) =>
            member.GetParameters().Select(p => Value(p.ParameterType, token)).ToArray();

        private object Value(Type type, CancellationToken token)
        {
            // Nullable parameters get a value of their underlying type, so an int? parameter
            // receives a plain int.
            var t = Nullable.GetUnderlyingType(type) ?? type;
            // The counter advances before the type checks, so even a token or a created object
            // uses up a number. A string followed by an int gives "value1" and then 2.
            var n = ++next;
            if (t == typeof(CancellationToken)) return token;
            if (t == typeof(string)) return "value" + n;
            if (t == typeof(int)) return n;
            if (t == typeof(long)) return (long)n;
            // The values alternate: n = 3 gives false and n = 4 gives true.
            if (t == typeof(bool)) return n % 2 == 0;
            // Value types get their default, and classes are built with their parameterless
            // constructor.
            if (!t.IsInterface) return Activator.CreateInstance(t);
            var items = t.GetGenericArguments();
            // IProgress<T> parameters receive a new Progress<T>.
            if (t.GetGenericTypeDefinition() == typeof(IProgress<>)) return Activator.CreateInstance(typeof(Progress<>).MakeGenericType(items));
            // An interface with two type arguments is answered with a one-entry string dictionary,
            // such as key5 to value5.
            if (items.Length == 2) return new Dictionary<string, string> { ["key" + n] = "value" + n };
            // Any other generic interface receives a one-element array of its item type, filled by
            // a recursive call that advances the counter again.
            var list = Array.CreateInstance(items[0], 1);
            list.SetValue(Value(items[0], token), 0);
            return list;
        }

        private static async Task<object> Call(IQuickerRpcService service, MethodInfo member, object[] arguments)
        {
            // Awaiting the returned task makes a faulted call throw its own exception, so a
            // QuickerRpcClientException reaches the test as itself.
            var task = (Task)member.Invoke(service, arguments);
            await task;
            // The Result property is looked up on the runtime type because the task's result type
            // differs from member to member.
            return task.GetType().GetProperty(nameof(Task<object>.Result)).GetValue(task);
        }

        private static async Task<QuickerRpcGuardedService> BoundClient(IQuickerRpcService inner)
        {
            var client = new QuickerRpcGuardedService(inner);
            // GetHostSessionAsync passes while the wrapper is unbound. Verify checks the endpoint
            // before Bind installs the binding, so every later call on this client passes the
            // binding gate.
            client.Bind(QuickerRpcHostDiscovery.Verify(await client.GetHostSessionAsync(), Endpoint));
            return client;
        }

        /// <summary>
        /// A host wrapper around the stand-in on one end of a stream pair, a StreamJsonRpc proxy on the other.
        /// </summary>
        private static (IQuickerRpcService Proxy, QuickerRpcGuardedService Host, Stream HostStream) Connect(StandInQuickerRpcService standIn, bool legacyEndpoint = false)
        {
            // HostStream is handed back so that a test can dispose it to cut the connection.
            var (hostStream, clientStream) = FullDuplexStream.CreatePair();
            var host = new QuickerRpcGuardedService(standIn.Service, server: true, legacyEndpoint: legacyEndpoint);
            JsonRpc.Attach(hostStream, host);
            return (JsonRpc.Attach<IQuickerRpcService>(clientStream), host, hostStream);
        }

        /// <summary>
        /// The refusal's code, from a client-side exception or from the host's error as the client receives it.
        /// </summary>
        private static async Task<string> Refusal(Func<Task> call)
        {
            // A refusal made on the client side comes back as QuickerRpcClientException. A refusal
            // from the host reaches the proxy as RemoteInvocationException, with error code 1001
            // and data holding the code and a false retryable flag.
            var ex = await Assert.ThrowsAnyAsync<Exception>(call);
            if (ex is QuickerRpcClientException client) return client.Code;
            var remote = Assert.IsType<RemoteInvocationException>(ex);
            Assert.Equal(1001, remote.ErrorCode);
            var data = (JToken)remote.ErrorData;
            Assert.False((bool)data["retryable"]);
            return (string)data["code"];
        }

        [Fact]
        public async Task EveryMemberForwardsItsArgumentsTokenAndResult()
        {
            // All eight capabilities are declared, so no member is stopped by a capability check.
            var standIn = StandInQuickerRpcService.Create(Endpoint, "settings", "triggers", "search-index", "browser", "clipboard", "expressions", "action-trace", "text-tools");
            var client = await BoundClient(standIn.Service);
            using (var cts = new CancellationTokenSource())
            {
                // GetHostSessionAsync is skipped because it is never recorded in Calls.
                foreach (var member in Members.Where(m => m.Name != nameof(IQuickerRpcService.GetHostSessionAsync)))
                {
                    var arguments = Arguments(member, cts.Token);
                    var result = await Call(client, member, arguments);
                    Assert.True(standIn.Calls.TryDequeue(out var call));
                    Assert.Equal(member.Name, call.Member);
                    // The element-wise comparison includes the CancellationToken, which shows the
                    // caller's token reaches the inner service.
                    Assert.Equal(arguments, call.Arguments);
                    if (member.ReturnType == typeof(Task<string>)) Assert.Equal(member.Name, result);
                    else Assert.NotNull(result);
                }
            }
        }

        [Fact]
        public async Task UnboundClientRefusesWritesAndTheInputContractUntilBound()
        {
            var standIn = StandInQuickerRpcService.Create(Endpoint);
            var client = new QuickerRpcGuardedService(standIn.Service);
            var refused = new List<string>();
            foreach (var member in Members)
            {
                // Only the HOST_BINDING_REQUIRED refusal is caught; any other exception fails the
                // test.
                try { await Call(client, member, Arguments(member, default(CancellationToken))); }
                catch (QuickerRpcClientException ex) when (ex.Code == "HOST_BINDING_REQUIRED") { refused.Add(member.Name); }
            }
            // A member is gated if the policy does not call it read-only;
            // GetStepRunnerInputContractAsync is gated even though it is read-only.
            var gated = Members.Select(m => m.Name)
                .Where(m => !QuickerRpcMethodPolicy.IsReadOnly(m) || m == nameof(IQuickerRpcService.GetStepRunnerInputContractAsync)).ToList();
            Assert.Equal(43, gated.Count);
            Assert.Equal(gated, refused);
            // Each ungated member except the session call must reach the inner service, in member
            // order, even though no capabilities were declared.
            Assert.Equal(Members.Select(m => m.Name).Except(gated).Except(new[] { nameof(IQuickerRpcService.GetHostSessionAsync) }), standIn.Calls.Select(c => c.Member));

            // A binding with no capabilities is enough for CreateActionAsync to be forwarded.
            // Binding a second time throws.
            client.Bind(new QuickerRpcHostBinding(new string[0]));
            await client.CreateActionAsync("after bind");
            Assert.Equal(nameof(IQuickerRpcService.CreateActionAsync), standIn.Calls.Last().Member);
            Assert.Throws<InvalidOperationException>(() => client.Bind(new QuickerRpcHostBinding(new string[0])));
        }

        [Fact]
        public async Task HostRefusesGatedCallsUntilItsOwnVerifiedSession()
        {
            var standIn = StandInQuickerRpcService.Create(Endpoint, "settings");
            // The host binds only when its own GetHostSessionAsync succeeds. Until then, gated
            // calls are refused before reaching the inner service.
            var (proxy, host, _) = Connect(standIn);
            Assert.Equal("HOST_BINDING_REQUIRED", await Refusal(() => proxy.CreateActionAsync("before")));
            Assert.Equal("HOST_BINDING_REQUIRED", await Refusal(() => proxy.GetStepRunnerInputContractAsync(new QuickerRpcStepRunnerInputContractRequest())));
            Assert.Empty(standIn.Calls);

            Assert.Equal(Endpoint, (await proxy.GetHostSessionAsync()).Endpoint);
            Assert.True(host.Binding.Supports("settings"));
            await proxy.CreateActionAsync("after");
            var call = Assert.Single(standIn.Calls);
            Assert.Equal((nameof(IQuickerRpcService.CreateActionAsync), "after"), (call.Member, call.Arguments[0]));
        }

        [Fact]
        public async Task BoundWrappersRefuseMembersOfUndeclaredCapabilitiesOnEitherSide()
        {
            var standIn = StandInQuickerRpcService.Create(Endpoint, "triggers");
            var client = await BoundClient(standIn.Service);
            // A read whose capability was not declared is refused once the client is bound.
            Assert.Equal("HOST_CAPABILITY_UNSUPPORTED", await Refusal(() => client.GetSettingAsync("key")));
            await client.ListTriggersAsync();
            Assert.Equal(nameof(IQuickerRpcService.ListTriggersAsync), Assert.Single(standIn.Calls).Member);

            var (proxy, _, _) = Connect(standIn);
            // An unbound host forwards this read without any capability check. After the session,
            // a write of an undeclared capability is refused, so the read stays the last recorded
            // call.
            await proxy.GetSettingAsync("unbound read");
            await proxy.GetHostSessionAsync();
            Assert.Equal("HOST_CAPABILITY_UNSUPPORTED", await Refusal(() => proxy.SetSettingAsync("key", "value")));
            Assert.Equal(nameof(IQuickerRpcService.GetSettingAsync), standIn.Calls.Last().Member);
        }

        [Fact]
        public async Task LostConnectionMakesAWriteUnknownAndLeavesReadsAndEarlyCancellationAsTheyAre()
        {
            var (proxy, _, hostStream) = Connect(StandInQuickerRpcService.Create(Endpoint));
            var client = await BoundClient(proxy);
            using (var cts = new CancellationTokenSource())
            {
                // A token cancelled before the call gives OperationCanceledException rather than
                // WRITE_RESULT_UNKNOWN.
                cts.Cancel();
                await Assert.ThrowsAsync<OperationCanceledException>(() => client.CreateActionAsync("cancelled", cancellationToken: cts.Token));
            }

            hostStream.Dispose();
            // Waiting for Completion makes sure the proxy has seen the disconnect before the next
            // call. After that, a write reports WRITE_RESULT_UNKNOWN while a read lets
            // ConnectionLostException through unchanged.
            await ((IJsonRpcClientProxy)proxy).JsonRpc.Completion;
            Assert.Equal("WRITE_RESULT_UNKNOWN", (await Assert.ThrowsAsync<QuickerRpcClientException>(() => client.CreateActionAsync("lost"))).Code);
            await Assert.ThrowsAsync<ConnectionLostException>(() => client.PingAsync());
        }

        [Fact]
        public async Task VerifyRefusesMissingBlankAndForeignSessionsAndTheHostStaysUnbound()
        {
            // Verify throws for a missing session, a blank endpoint and a case-different endpoint.
            // A session without capabilities yields a binding that supports none.
            Assert.Throws<InvalidOperationException>(() => QuickerRpcHostDiscovery.Verify(null, Endpoint));
            Assert.Throws<InvalidOperationException>(() => QuickerRpcHostDiscovery.Verify(new QuickerRpcHostSessionInfo { Endpoint = " " }, " "));
            Assert.Throws<InvalidOperationException>(() => QuickerRpcHostDiscovery.Verify(new QuickerRpcHostSessionInfo { Endpoint = Endpoint }, Endpoint.ToUpperInvariant()));
            Assert.False(QuickerRpcHostDiscovery.Verify(new QuickerRpcHostSessionInfo { Endpoint = Endpoint }, Endpoint).Supports("settings"));

            var (proxy, host, _) = Connect(StandInQuickerRpcService.Create(""));
            // When the inner service reports an empty endpoint, the host's session call fails
            // remotely and the host stays unbound.
            await Assert.ThrowsAsync<RemoteInvocationException>(() => proxy.GetHostSessionAsync());
            Assert.Null(host.Binding);
            Assert.Equal("HOST_BINDING_REQUIRED", await Refusal(() => proxy.CreateActionAsync("unverified")));
        }

        [Fact]
        public async Task LegacyEndpointRefusesGatedCallsEvenAfterTheSession()
        {
            // With legacyEndpoint set, a successful session call does not let gated calls through.
            var (proxy, _, _) = Connect(StandInQuickerRpcService.Create(Endpoint), legacyEndpoint: true);
            await proxy.GetHostSessionAsync();
            Assert.Equal("HOST_BINDING_REQUIRED", await Refusal(() => proxy.CreateActionAsync("legacy")));
        }
    }
}
