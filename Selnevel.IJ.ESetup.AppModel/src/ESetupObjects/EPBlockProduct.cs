/*
 * Builds a blocked-product record from an XML product element by reading two child elements, the
 * GUID and the unblock version, and trimming their text.
 */
using System.Xml.Linq;
using Selnevel.IJ.ESetup.Core.ICoreObjects;

namespace Selnevel.IJ.ESetup.AppModel.ESetupObjects
{
    /// <summary>
    /// EPBlockProduct
    /// </summary>
    public class EPBlockProduct : IEPBlockProduct
    {
        /// <summary>
        /// Initialize EPProduct Class
        /// </summary>
        /// <param name="xElement"> Product XElement</param>
        public EPBlockProduct(XElement xElement)
        {
            // Null-conditional access makes a null element or a missing child give a null property
            // instead of throwing; ProductTag members supply the child element names.
            XElement element = xElement?.Element(ProductTag.guid);

            this.ProductGuid = element?.Value?.Trim();

            element = xElement?.Element(ProductTag.unblockVersion);

            this.UnblockVersion = element?.Value?.Trim();
        }


        /// <summary>
        /// productGuid
        /// </summary>
        public string ProductGuid { get; set; }

        /// <summary>
        /// unblockVersion
        /// </summary>
        public string UnblockVersion { get; set; }
    }
}
