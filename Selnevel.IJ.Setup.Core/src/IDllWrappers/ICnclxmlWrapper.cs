/*
 * Declares a byte-level XML parse call for the Cnclxml layer, its result codes and a
 * connection-mode enum. IvecXmlParse takes raw bytes and a byte target and hands back a list of
 * byte arrays, leaving text decoding to callers.
 */
using System.Collections.Generic;

namespace Selnevel.IJ.Setup.Core.IDllWrappers {

    public interface ICnclxmlWrapper {
        /// <summary>
        /// The bool reports the outcome and the fragments come back through the out list. C#
        /// requires an implementation to assign the out parameter before returning, even on
        /// failure.
        /// </summary>
        bool IvecXmlParse(byte[] ivecData, byte[] target, out List<byte[]> parseDataList);
    }

    /// <summary>
    /// Three success codes (0 to 2), general failures from -1 to -14, and a separate band from -101
    /// to -103 for target-path outcomes. A check for "== CLERR_SUCCESS" alone would treat 1 and 2
    /// as failures.
    /// </summary>
    public enum ClxmlError { 
        CLERR_SUCCESS = 0,                           /* 成功終了             */
        CLERR_FINDPARAMETER = 1,                           /* 成功終了(useで使用)  */
        CLERR_TERMINATEPARSE= 2,                           /* 成功終了(useで使用)  */
        CLERR_FAILED = -1,                          /* 処理失敗             */
        CLERR_INVALIDPARAMETER = -2,                          /* 不正なパラメータ     */
        CLERR_STARTPOINTNOTFOUND = -3,                          /* 開始タグが見つからない */
        CLERR_STARTPOINTISNOTFIRST = -4,           /* 開始タグが先頭ではない   */
        CLERR_INVALIDSTREAM = -5,           /* 不正なXMLストリーム  */
        CLERR_TERMINATORNOTFOUND = -6,           /* 終止タグが見つからない  */
        CLERR_INVALIDELEMENT = -7,           /* 不正なXML文書:エレメント */
        CLERR_INVALIDATTRIBUTE = -8,           /* 不正なXML文書：属性  */
        CLERR_INVALIDTARGETPATH = -9,           /* 不正なパス記述 */
        CLERR_INVALIDENDELEMENT = -10,          /* 不正なエンドエレメント */
        CLERR_FUNCTIONERROR = -11,          /* 関数からのエラーリターン */
        CLERR_INSUFFICIENTBUFFER = -12,          /* バッファ長不足          */
        CLERR_VIOLATIONOFIVECLAW = -13,          /* iVECのClaw領域の関係 */
        CLERR_INVALIDNAMESPACE = -14,          /* 不正なネームスペース指定  */
        CLERR_TARGETPATHNOTFOUND = -101,        /* 指定したPathが見つからない */
        CLERR_TARGETPATHONLY = -102,        /* スタートタグとエンドタグを除いて指定したPath範囲内に文字列が存在した */
        CLERR_TARGETPATHONLY_EMPTY = -103         /* スタートタグとエンドタグを除いて指定したPath範囲内に格納タイプの文字列が存在しなかった */
    }

    /// <summary>
    /// The values skip 1 and 2: Empty is 0 and the modes run from 3 to 8.
    /// </summary>
    public enum CurrentMode {
        Empty = 0,
        WiredLan = 3,
        CablelessSetup = 4,
        WirelessInfra = 5,
        ApMode = 6,
        WifiDirect = 7,
        WifiDirectService = 8
    }
}
