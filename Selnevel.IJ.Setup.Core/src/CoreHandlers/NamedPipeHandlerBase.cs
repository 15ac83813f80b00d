namespace Selnevel.IJ.Setup.Core.CoreHandlers
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.IO.Pipes;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Threading;
    using System.Threading.Tasks;
    using Common.Utility;
    using ICoreHandlers;
    using Properties;

    /// <summary>
    /// Class that provides a common Handler for both NamedPipe server and client
    /// </summary>
    public abstract class NamedPipeHandlerBase : ContextBoundObject, INamedPipeHandler
    {
        private readonly object syncObject = new object();

        // Object to detect multiple calls of Dispose()
        private bool disposed;

        // Object to write NamedPipe
        private BinaryWriter writer;

        // Object to read NamedPipe
        private BinaryReader reader;

        // Read task still waiting for data from an earlier call
        private Task<Dictionary<string, object>> pendingReadTask;

        /// <summary>
        /// Finalizes an instance of the <see cref="NamedPipeHandlerBase"/> class.
        /// </summary>
        /// <remarks>
        /// Finalizer is required to release PipeStream related objects when the scope exits.
        /// </remarks>
        ~NamedPipeHandlerBase()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// Gets or sets PipeStream related objects
        /// </summary>
        protected PipeStream Stream { get; set; }

        /// <summary>
        /// Gets or sets NamedPipe connection's Task
        /// </summary>
        protected Task ConnectTask { get; set; }

        /// <summary>
        /// Wait NamedPipe connection for given seconds
        /// </summary>
        /// <param name="timeoutForConnection">
        /// NamedPipe connection timeout(ms), if negativve value was indicated, will wait forever
        /// </param>
        /// <returns>true if success, false on failed</returns>
        public bool WaitForConnection(int timeoutForConnection)
        {
            if (this.ConnectTask == null)
            {
                return false;
            }

            var sw = new System.Diagnostics.Stopwatch();
            sw.Start();

            // Wait for connection ends yet
            while (true)
            {
                if (this.ConnectTask?.IsCompleted == true)
                {
                    if (this.ConnectTask.IsFaulted)
                    {
                        CrossModelHandler.TraceLog("ConnectTask is Faulted", nameof(this.WaitForConnection));
                        return false;
                    }

                    return true;
                }

                if (timeoutForConnection < 0)
                {
                    // Forever wait(do nothing but sleep a while)
                    Thread.Sleep(10);
                }
                else
                {
                    if (sw.ElapsedMilliseconds > timeoutForConnection)
                    {
                        CrossModelHandler.TraceLog("Connection Timeout", nameof(this.WaitForConnection));
                        return false;
                    }

                    Thread.Sleep(10);
                }
            }
        }

        /// <summary>
        /// Read from the NamedPipe Stream until the Cancattion Token goes, and generate a Dictionary, and return it.
        /// </summary>
        /// <returns>Dictionary object that generated from strings readed from the NamedPipe Stream</returns>
        public Dictionary<string, object> ReadFromStream()
        {
            if (this.Stream == null)
            {
                CrossModelHandler.TraceLog("Stream is null", nameof(this.ReadFromStream));
                return null;
            }

            using (var cancellationTokenSource = new CancellationTokenSource())
            {
                cancellationTokenSource.CancelAfter(CoreConstants.TimeoutForReadStream);
                var readTask = this.pendingReadTask ?? Task.Run(() =>
                {
                    this.reader = this.reader ?? new BinaryReader(this.Stream);
                    try
                    {
                        int readedLength = this.reader.ReadInt32();
                        return ConvertToStringObjectDictionary(this.reader.ReadBytes(readedLength));
                    }
                    catch (Exception ex)
                    {
                        // This function usually calls by repeating until the process starts in manner, an error is expected if the process start timing is delayed
                        CrossModelHandler.TraceLog(ex.Message, nameof(this.ReadFromStream));
                        return null;
                    }
                });

                while (!readTask.IsCompleted && !cancellationTokenSource.IsCancellationRequested)
                {
                    // Do nothing but loop until timeout
                    // DO NOT insert "Sleep(interval)" at the beginning of this method, it will causes a critical problem
                }

                if (readTask.IsCompleted && !readTask.IsFaulted)
                {
                    this.pendingReadTask = null;
                    return readTask.Result;
                }

                this.pendingReadTask = readTask.IsCompleted ? null : readTask;
                CrossModelHandler.TraceLog("ReadTask has not Completed or Exception Occurred", nameof(this.ReadFromStream));

                return null;
            }
        }

        /// <summary>
        /// Send by writing given dictionary into NamedPipe Stream.
        /// </summary>
        /// <param name="sendDataDictionary">Data Dictionary to Send</param>
        /// <returns>True if succeeded to send, false on failure.</returns>
        public bool SendDataToStream(IReadOnlyDictionary<string, object> sendDataDictionary)
        {
            var byteArray = ConvertToByteArray(sendDataDictionary);
            return this.WriteToStream(byteArray);
        }

        /// <summary>
        /// Implementation of IDisposable.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Protected overridable Dispose method. Users should not directly call this Dispose method.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            lock (this.syncObject)
            {
                if (this.disposed)
                {
                    return;
                }

                // Managed objects are disposed only when "disposing" is true.
                // When called from the finalizer(~NamedPipeHandlerBase()), "disposing" is false.
                if (disposing)
                {
                    // Dispose operations for managed objects
                    this.Stream?.Dispose();
                    this.reader?.Dispose();
                    this.writer?.Dispose();
                }

                this.disposed = true;
            }
        }

        /// <summary>
        /// Generate a Dictionary object from the given serialized byte array.
        /// </summary>
        /// <param name="arrBytes">specified byte array</param>
        /// <returns>Result Dictionary object</returns>
        protected static Dictionary<string, object> ConvertToStringObjectDictionary(byte[] arrBytes)
        {
            if (arrBytes == null)
            {
                return null;
            }

            using (var memoryStream = new MemoryStream())
            {
                var binForm = new BinaryFormatter { Binder = new MessageTypesBinder() };
                memoryStream.Write(arrBytes, 0, arrBytes.Length);
                memoryStream.Seek(0, SeekOrigin.Begin);
                return (Dictionary<string, object>)binForm.Deserialize(memoryStream);
            }
        }

        /// <summary>
        /// Convert the given object to an array of bytes.
        /// </summary>
        /// <param name="data">Specified object</param>
        /// <returns>Byte array that serialized specified object</returns>
        protected static byte[] ConvertToByteArray(object data)
        {
            if (data == null)
            {
                return null;
            }

            var binForm = new BinaryFormatter();
            using (var ms = new MemoryStream())
            {
                binForm.Serialize(ms, data);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Lets a received message make only the types a message holds: the string-keyed dictionary
        /// with its comparer and pairs, and plain values (primitives, enums, strings and arrays of
        /// them). Any other type stops the read with a SerializationException.
        /// </summary>
        private sealed class MessageTypesBinder : SerializationBinder
        {
            private static readonly HashSet<Type> MessageTypes = new HashSet<Type>
            {
                typeof(Dictionary<string, object>),
                typeof(KeyValuePair<string, object>),
                EqualityComparer<string>.Default.GetType(),
                typeof(object),
                typeof(string),
                typeof(decimal),
                typeof(DateTime),
                typeof(TimeSpan),
            };

            public override Type BindToType(string assemblyName, string typeName)
            {
                var type = Type.GetType($"{typeName}, {assemblyName}");
                var elementType = type;
                while (elementType?.IsArray == true)
                {
                    elementType = elementType.GetElementType();
                }

                if (elementType == null || !(elementType.IsPrimitive || elementType.IsEnum || MessageTypes.Contains(elementType)))
                {
                    throw new SerializationException($"{typeName} is not a message type");
                }

                return type;
            }
        }

        /// <summary>
        /// Write the given byte data to the NamedPipe Stream
        /// </summary>
        /// <param name="byteArray">Byte data to write</param>
        /// <returns>True if write succeeded, false if failed</returns>
        protected bool WriteToStream(byte[] byteArray)
        {
            if (byteArray == null || this.Stream == null)
            {
                return false;
            }

            this.writer = this.writer ?? new BinaryWriter(this.Stream);
            try
            {
                this.writer.Write(byteArray.Length);
                this.writer.Write(byteArray);

                // Clear buffer to wait until the next write operation
                this.writer.Flush();
                return true;
            }
            catch (Exception ex)
            {
                CrossModelHandler.TraceLog(ex.Message, nameof(this.WriteToStream));
                return false;
            }
        }
    }
}
