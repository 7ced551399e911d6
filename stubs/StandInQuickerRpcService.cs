// A plain stand-in for the desktop host application's real IQuickerRpcService, which is not
// rebuilt here. It answers GetHostSessionAsync with the endpoint and capabilities it was made
// with; every other member records its name and arguments in Calls and answers a new instance of
// its result type (a string: the member's name; a number: 0).
using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Threading.Tasks;
using QuickerRpc.Contracts.Rpc;

namespace QuickerRpc.Stubs
{
    public class StandInQuickerRpcService : DispatchProxy
    {
        private string endpoint;
        private string[] capabilities;

        public ConcurrentQueue<(string Member, object[] Arguments)> Calls { get; } = new ConcurrentQueue<(string Member, object[] Arguments)>();

        public IQuickerRpcService Service => (IQuickerRpcService)this;

        public static StandInQuickerRpcService Create(string endpoint, params string[] capabilities)
        {
            var standIn = (StandInQuickerRpcService)Create<IQuickerRpcService, StandInQuickerRpcService>();
            standIn.endpoint = endpoint;
            standIn.capabilities = capabilities;
            return standIn;
        }

        protected override object Invoke(MethodInfo targetMethod, object[] args)
        {
            var type = targetMethod.ReturnType.GetGenericArguments()[0];
            object result;
            if (targetMethod.Name == nameof(IQuickerRpcService.GetHostSessionAsync))
            {
                result = new QuickerRpcHostSessionInfo { Endpoint = endpoint, Capabilities = capabilities };
            }
            else
            {
                Calls.Enqueue((targetMethod.Name, args));
                result = type == typeof(string) ? targetMethod.Name : Activator.CreateInstance(type);
            }
            return typeof(Task).GetMethod(nameof(Task.FromResult)).MakeGenericMethod(type).Invoke(null, new[] { result });
        }
    }
}
