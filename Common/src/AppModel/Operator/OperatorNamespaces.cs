namespace Selnevel.IJ.Common.AppModel.Operator.PrinterOperator
{
    /// <summary>
    /// Keeps the namespace, which the application imports but takes nothing from.
    /// </summary>
    internal static class NamespaceHolder
    {
    }
}

namespace Selnevel.IJ.Common.AppModel.Operator.PrinterInformationOperator
{
    /// <summary>
    /// Keeps the namespace, which the application imports but takes nothing from.
    /// </summary>
    internal static class NamespaceHolder
    {
    }
}
