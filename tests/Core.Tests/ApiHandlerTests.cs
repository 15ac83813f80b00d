using Selnevel.IJ.Setup.Core.CoreHandlers;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Xunit;

namespace Core.Tests
{
    /// <summary>
    /// The helper process receives registry and printer calls as one text; the handler turns it
    /// into the arguments of the wrapper method, in its order and types.
    /// </summary>
    public class ApiHandlerTests
    {
        [Fact]
        public void RegistryValue_IsTypedByTheGenericType()
        {
            var args = ApiHandler.ConvertParamStrToObject(
                nameof(ICnwwapiWrapper.CnwwapiSetRegValue), "CNWWAPI_HKEY_FLAG_HKLM,SOFTWARE\\Selnevel,Agree,1", typeof(uint));

            Assert.Equal(new object[] { CnwwapiHkeyFlag.CNWWAPI_HKEY_FLAG_HKLM, "SOFTWARE\\Selnevel", "Agree", 1u }, args);
        }

        [Fact]
        public void MultiString_IsSplitOnTheSecondDelimiter()
        {
            var args = ApiHandler.ConvertParamStrToObject(
                nameof(ICnwwapiWrapper.CnwwapiSetRegMultiString), "CNWWAPI_HKEY_FLAG_HKCU,Sub,Ports,USB001:USB002", null);

            Assert.Equal(new[] { "USB001", "USB002" }, (string[])args[3]);
        }

        [Fact]
        public void UnknownRootKey_GivesNoArguments()
        {
            var args = ApiHandler.ConvertParamStrToObject(nameof(ICnwwapiWrapper.CnwwapiCreateRegKey), "HKEY_NOWHERE,Sub", null);

            Assert.Empty(args);
        }
    }
}
