using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Selnevel.IJ.Common.Logger;

namespace Selnevel.IJ.Common.App.AutoLog
{
    /// <summary>
    /// Makes the logging proxies that <see cref="Utility.LoggerFactory"/> hands out: a
    /// transparent proxy of an interface that writes each call, its arguments, out values,
    /// return value and time to the log and forwards it to the target.
    /// </summary>
    public class AutoLogProxyFactory
    {
        /// <summary>
        /// Gives the proxy of the target, or the target itself when T is not an interface.
        /// </summary>
        /// <typeparam name="T">The type the caller holds the target as.</typeparam>
        /// <param name="target">The target.</param>
        /// <param name="logHandler">The log; null logs nothing but still forwards.</param>
        /// <returns>The proxy or the target.</returns>
        public T Create<T>(T target, LogHandler logHandler)
        {
            if (!typeof(T).IsInterface || logHandler == null)
            {
                return target;
            }

            return (T)new AutoLogProxy(typeof(T), target, logHandler).GetTransparentProxy();
        }

        /// <summary>
        /// Forwards each call of the proxied interface to the target and logs it.
        /// </summary>
        private sealed class AutoLogProxy : RealProxy
        {
            private readonly object target;
            private readonly LogHandler logHandler;

            public AutoLogProxy(Type interfaceType, object target, LogHandler logHandler)
                : base(interfaceType)
            {
                this.target = target;
                this.logHandler = logHandler;
            }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                var method = (MethodInfo)call.MethodBase;
                object[] args = call.Args.ToArray();
                var stopwatch = Stopwatch.StartNew();
                object returnValue = null;
                Exception thrown = null;
                try
                {
                    returnValue = method.Invoke(this.target, args);
                }
                catch (TargetInvocationException e)
                {
                    thrown = e.InnerException ?? e;
                }

                stopwatch.Stop();
                var parameters = method.GetParameters();
                string input = string.Join(" ", parameters.Where(p => !p.IsOut).Select(p => p.Name + "=" + args[p.Position]));
                string output = string.Join(" ", parameters.Where(p => p.ParameterType.IsByRef).Select(p => p.Name + "=" + args[p.Position]));
                this.logHandler.Write(
                    stopwatch.ElapsedMilliseconds,
                    method.DeclaringType?.Assembly.GetName().Name,
                    this.target.GetType().Name,
                    method.Name,
                    input,
                    output,
                    thrown == null ? Convert.ToString(returnValue) : thrown.GetType().Name,
                    thrown?.Message);

                if (thrown != null)
                {
                    return new ReturnMessage(thrown, call);
                }

                return new ReturnMessage(returnValue, args, args.Length, call.LogicalCallContext, call);
            }
        }
    }
}
