using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Selnevel.IJ.Setup.Core.CoreHandlers;
using Xunit;

namespace Core.Tests
{
    /// <summary>
    /// A message between the setup processes is a dictionary of plain values; a message that holds
    /// any other type is not made into objects.
    /// </summary>
    public class NamedPipeMessageTests
    {
        private sealed class Pipe : NamedPipeHandlerBase
        {
            public static Dictionary<string, object> SendAndRead(object message)
                => ConvertToStringObjectDictionary(ConvertToByteArray(message));
        }

        [Fact]
        public void AMessageOfPlainValuesIsReadBackAndOneHoldingAnyOtherTypeIsRefused()
        {
            var message = Pipe.SendAndRead(new Dictionary<string, object> { ["Command"] = "End", ["Code"] = 3, ["Data"] = new byte[] { 1, 2 } });

            Assert.Equal("End", message["Command"]);
            Assert.Equal(3, message["Code"]);
            Assert.Equal(new byte[] { 1, 2 }, message["Data"]);
            Assert.Throws<SerializationException>(() => Pipe.SendAndRead(new Dictionary<string, object> { ["Version"] = new Version(1, 0) }));
        }
    }
}
