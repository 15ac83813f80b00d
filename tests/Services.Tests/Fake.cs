using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace Services.Tests
{
    /// <summary>
    /// An interface of the core (a DLL wrapper, a handler) answered by the test: each named method
    /// runs the given body over the call's arguments (out arguments are set in the array); any
    /// other method returns the default of its type. The calls made are recorded by name.
    /// </summary>
    /// <typeparam name="T">The interface.</typeparam>
    internal sealed class Fake<T> : RealProxy
        where T : class
    {
        private readonly Dictionary<string, Func<object[], object>> answers;

        private Fake(Dictionary<string, Func<object[], object>> answers)
            : base(typeof(T))
        {
            this.answers = answers;
        }

        public List<string> Calls { get; } = new List<string>();

        public static T Create(Dictionary<string, Func<object[], object>> answers, out Fake<T> fake)
        {
            fake = new Fake<T>(answers);
            return (T)fake.GetTransparentProxy();
        }

        public static T Create(Dictionary<string, Func<object[], object>> answers) => Create(answers, out _);

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            lock (this.Calls)
            {
                this.Calls.Add(call.MethodName);
            }

            object[] args = call.Args.ToArray();
            var returnType = ((System.Reflection.MethodInfo)call.MethodBase).ReturnType;
            object result = this.answers.TryGetValue(call.MethodName, out var body)
                ? body(args)
                : (returnType.IsValueType && returnType != typeof(void) ? Activator.CreateInstance(returnType) : null);
            return new ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
        }
    }
}
