/*
 * Loads ESetupDeviceInfo.xml from the application base directory and turns it into a tree of
 * objects: residences, each with devices, each with optional block products. ESetupDeviceInfo
 * keeps only the residence elements whose residence_id matches the current market and builds an
 * EPResidence from each. EPResidence builds an EPDevice from every grandchild element, EPDevice
 * fills its properties by switching on child element names, and EPBlockProduct reads a GUID and an
 * unblock version the same way. All parsing happens in constructors, so each object is complete
 * once built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.IO;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.ESetup.Core.ICoreObjects;

namespace Selnevel.IJ.ESetup.AppModel.ESetupObjects
{
    /// <summary>
    /// EPMPreparationのためのESetup.DeviceInfo.xml読み込みクラス
    /// </summary>
    public class ESetupDeviceInfo : IESetupDeviceInfo
    {
        /// <summary>
        /// XMLスキーマのディレクトリ
        /// </summary>
        private static readonly string XMLSCHEMA_FILEDIRECTORY = Path.Combine(AppDomain.CurrentDomain.BaseDirectory);

        /// <summary>
        /// XMLスキーマのファイル名
        /// </summary>
        private static readonly string XMLSCHEMA_FILENAME = "ESetupDeviceInfo.xml";

        /// <summary>
        /// XMLファイルからは
        /// DeviceInfoFile &lt;deviceInfo&gt; &gt; ResidenceList &lt;residence&gt; &gt; EPDevice &lt;device&gt;
        /// に変換するクラスを定義します。
        /// </summary>
        private readonly XElement cDeviceXElm;

        /// <summary>
        /// ESetupDeviceInfo xmlのコンストラクタ
        /// </summary>
        public ESetupDeviceInfo()
        {
            // A missing or malformed file is logged and the constructor returns early, so
            // Residences stays null rather than becoming an empty list; readers of Residences must
            // allow for null.
            try
            {
                // Path.Combine with a single argument returns it unchanged, so the file is looked
                // up directly in the application base directory.
                this.cDeviceXElm = XElement.Load(Path.Combine(XMLSCHEMA_FILEDIRECTORY, XMLSCHEMA_FILENAME));
            }
            catch (Exception e)
            {
                CrossModelHandler.TraceLog("ESetupDeviceInfoXML Load Failed Exception：" + e.Message.ToString(System.Globalization.CultureInfo.InvariantCulture));
                return;
            }

            // residence
            IEnumerable<XElement> cResidenceList = from item in this.cDeviceXElm.Elements("residence")
                                                   where item.Attribute("residence_id")?.Value.ToLowerInvariant() == AppModel.Properties.AppModelSettings.Market.ToLowerInvariant()
                                                   select item;
            this.Residences = new List<IEPResidence>();
            // The query is lazy and its filter runs here. Only residences whose residence_id
            // equals AppModelSettings.Market ignoring case are kept, so Market "JP" matches
            // residence_id="jp"; a residence without the attribute gives null and is skipped.
            // Several matching residences each become their own EPResidence.
            foreach (XElement cResidenceItem in cResidenceList)
            {
                this.Residences.Add(new EPResidence(cResidenceItem));
            }
        }

        /// <summary>
        /// 対応デバイスリストへのプロパティ
        /// </summary>
        public List<IEPResidence> Residences
        {
            // Null when the XML failed to load; otherwise the matching residences, possibly none.
            get;
            set;
        }
    }

    /// <summary>
    /// EPMPreparationのためのESetup.DeviceInfo.xmlから読み込んだ
    /// 対応デバイスリストから制限をかけたデバイスデータを保持する
    /// クラス
    /// </summary>
    public class EPResidence : IEPResidence
    {
        /// <summary>
        /// EPResidenceのコンストラクタ
        /// </summary>
        /// <param name="xElement"> residence </param>
        public EPResidence(XElement xElement)
        {
            // Only the residence_id attribute is used, trimmed; when it is absent ResidenceId
            // stays null.
            foreach (XAttribute attribute in xElement?.Attributes()?.Select(item => item))
            {
                if (attribute.Name.ToString() == "residence_id")
                {
                    this.ResidenceId = attribute.Value.Trim();
                }
            }

            this.DeviceList = new List<IEPDevice>();
            // Devices come from grandchildren: every child of every direct child of the residence,
            // with no name checks at either level. For
            // <residence><list><a/><b/></list></residence> two EPDevice objects are built.
            foreach (XElement elementItem in xElement?.Elements()?.Elements().Select(item => item))
            {
                this.DeviceList.Add(new EPDevice(elementItem));
            }
        }

        /// <summary>
        /// 国コードのプロパティ
        /// </summary>
        public string ResidenceId
        {
            get;
            set;
        }

        /// <summary>
        /// ResidenceId以下に属する対応機種群のリスト
        /// </summary>
        public List<IEPDevice> DeviceList
        {
            get;
            set;
        }
    }

    /// <summary>
    /// ESetup.DeviceInfo.xmlから読み込んだ
    /// 対応デバイス情報を設定・保持するクラス。
    /// </summary>
    public class EPDevice : IEPDevice
    {
        /// <summary>
        /// 商品名プロパティ
        /// </summary>
        public string ModelName
        {
            get;
            set;
        }

        /// <summary>
        /// モデル名を持つリスト
        /// </summary>
        public List<string> MdlNameList
        {
            // Starts empty so a device without mdl_name_list still exposes a non-null list;
            // parsing replaces the whole list.
            get;
            set;
        } = new List<string>();

        /// <summary>
        /// 商品種別
        /// </summary>
        public EP.Setup.Core.CoreObjects.EPProductType ProductType
        {
            get;
            set;
        }

        /// <summary>
        /// ブロック商品リスト
        /// </summary>
        public List<IEPBlockProduct> BlockProductList
        {
            // Likewise starts empty and is replaced whole when block_product_list is present.
            get;
            set;
        } = new List<IEPBlockProduct>();

        /// <summary>
        /// ポータルサイトURLの書式（{0}:デバイスID、{1}:ISO言語ID）
        /// </summary>
        public string PortalSite
        {
            get;
            set;
        }

        /// <summary>
        /// オンラインマニュアルURLの書式（{0}:デバイスID、{1}:ISO言語ID）
        /// </summary>
        public string OnlineManual
        {
            get;
            set;
        }

        /// <summary>
        /// EPDeviceのコンストラクタ
        /// </summary>
        /// <param name="xElement"> EPDeviceElement </param>
        public EPDevice(XElement xElement)
        {
            // Each direct child is matched by name; unknown names are ignored, and if a name
            // repeats the last occurrence wins because every case overwrites its property.
            foreach (XElement cDeviceElement in xElement?.Elements()?.Select(item => item))
            {
                switch (cDeviceElement.Name.ToString())
                {
                    case "product_name":
                        {
                            // XElement.Value joins the text of all descendants, and the result is
                            // trimmed, so surrounding whitespace and line breaks in the XML do not
                            // reach the model name.
                            this.ModelName = cDeviceElement.Value.Trim();
                            break;
                        }
                    case "mdl_name_list":
                        {
                            this.MdlNameList = this.GetMdlNameList(cDeviceElement);
                            break;
                        }
                    case "block_product_list":
                        {
                            this.BlockProductList = this.GetBlockProductList(cDeviceElement);
                            break;
                        }
                    case "portal_site":
                        {
                            this.PortalSite = cDeviceElement.Value.Trim();
                            break;
                        }
                    case "online_manual":
                        {
                            this.OnlineManual = cDeviceElement.Value.Trim();
                            break;
                        }
                    case "product_type":
                        {
                            // Any unparsable product_type value falls back to UNKNOWN. When the
                            // element is missing, ProductType keeps its enum default.
                            if (Enum.TryParse<EP.Setup.Core.CoreObjects.EPProductType>(cDeviceElement.Value.Trim(), out var productType))
                            {
                                this.ProductType = productType;
                            }
                            else
                            {
                                this.ProductType = EP.Setup.Core.CoreObjects.EPProductType.UNKNOWN;
                            }

                            break;
                        }
                }
            }
        }

        /// <summary>
        /// モデル名リスト取得
        /// </summary>
        /// <param name="mdlList">モデル名リスト</param>
        /// <returns>モデル名リスト</returns>
        private List<string> GetMdlNameList(XElement mdlList)
        {
            // Only direct children named mdl_name are taken, in document order; other children are
            // skipped. For <mdl_name_list><mdl_name> A1 </mdl_name><note/></mdl_name_list> the
            // result is ["A1"].
            IEnumerable<XElement> mdlNameList = from item in mdlList?.Elements()
                                                select item;
            List<string> tmpMakelNameList = new List<string>();
            foreach (XElement element in mdlNameList)
            {
                if (element.Name.ToString() == "mdl_name")
                {
                    tmpMakelNameList.Add(element.Value?.Trim());
                }
            }

            return tmpMakelNameList;
        }

        /// <summary>
        /// ブロック商品リストの取得
        /// </summary>
        /// <param name="blockListElement">ブロック情報のxml要素</param>
        /// <returns>IEPBlockProduct型のリスト</returns>
        private List<IEPBlockProduct> GetBlockProductList(XElement blockListElement)
        {
            // Unlike GetMdlNameList, every direct child becomes an EPBlockProduct whatever its
            // name.
            IEnumerable<XElement> cBlockEnumerable = from item in blockListElement?.Elements()
                                                     select item;
            List<IEPBlockProduct> blockList = new List<IEPBlockProduct>();
            foreach (XElement cItem in cBlockEnumerable)
            {
                blockList.Add(new EPBlockProduct(cItem));
            }

            return blockList;
        }
    }

    /// <summary>
    /// ESetup.DeviceInfo.xmlから読み込んだ
    /// 対応デバイス情報を設定・保持するクラス。
    /// </summary>
    public class EPBlockProduct : IEPBlockProduct
    {
        /// <summary>
        /// 製品GUIDのプロパティ
        /// </summary>
        public string ProductGuid
        {
            get;
            set;
        }

        /// <summary>
        /// メディア版解除バージョン
        /// </summary>
        public string UnblockVersion
        {
            get;
            set;
        }

        /// <summary>
        /// EPBlockProductデフォルトコンストラクタ（内部でInitializeする）
        /// </summary>
        /// <param name="xElement">EP_BLOCK_PRODUCT</param>
        public EPBlockProduct(XElement xElement)
        {
            // Reads guid and unblock_version from direct children, trimmed; other children are
            // ignored and a property stays null when its element is absent.
            foreach (XElement cItem in xElement?.Elements()?.Select(item => item))
            {
                switch (cItem.Name.ToString())
                {
                    case "guid":
                        this.ProductGuid = cItem.Value?.Trim();
                        break;
                    case "unblock_version":
                        this.UnblockVersion = cItem.Value?.Trim();
                        break;
                }
            }
        }
    }
}
