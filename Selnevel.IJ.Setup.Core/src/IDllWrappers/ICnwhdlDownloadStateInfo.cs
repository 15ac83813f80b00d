/*
 * Reports the progress of one download instance through CurrentSize, TotalSize and a
 * DownloadState. A ratio such as 512 of 2048 giving 25% needs TotalSize of 0 guarded.
 */
namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// DLLラッパーインターフェイスクラス(CnwhdlDownloadStateInfo構造体)
    /// </summary>
    public interface ICnwhdlDownloadStateInfo
    {
        System.IntPtr Instance { get; }

        ulong CurrentSize { get; }

        ulong TotalSize { get; }

        CnwhdlDownloadState DownloadState { get; }
    }
}
