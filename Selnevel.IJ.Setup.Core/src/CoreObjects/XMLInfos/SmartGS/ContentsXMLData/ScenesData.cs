/*
 * Groups the views for one status and steps through them as a cycle. A private index, starting at
 * 0, marks the current view. GoToNextScene and BackToPreviousScene wrap around at either end, and
 * ResetIndex returns to the first view. CurrentScene reads the view at the index and yields null
 * when no view is there.
 */
using System.Collections.Generic;
using System.Linq;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData;

namespace Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos.SmartGS.ContentsXMLData
{
    /// <summary>
    /// スマートgsの状態情報
    /// </summary>
    public class ScenesData : IScenesData
    {
        /// <summary>
        /// 現在スマートgsの状態
        /// </summary>
        public string StatusName {get; set;} = string.Empty;

        /// <summary>
        /// シーンのリスト
        /// </summary>
        private List<IViewData> Scenes { get; set; } = new List<IViewData>();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="statusName"></param>
        /// <param name="viewDataList"></param>
        public ScenesData(string statusName, List<IViewData> viewDataList)
        {
            this.StatusName = statusName;
            // The caller's list is stored by reference, so later changes to it show through here;
            // a null list makes every member that reads Scenes throw.
            this.Scenes = viewDataList;
        }

        /// <summary>
        /// 最初のシーン
        /// </summary>
        public IViewData DefaultScene
        {
            get
            {
                return this.Scenes.FirstOrDefault();
            }
        }

        /// <summary>
        /// 現在のシーン
        /// </summary>
        public IViewData CurrentScene
        {
            get
            {
                return this.Scenes.ElementAtOrDefault(this.CurrentSceneIndex);
            }
        }

        /// <summary>
        /// シーンの数
        /// </summary>
        public int SceneCount
        {
            get
            {
                return this.Scenes.Count;
            }
        }

        /// <summary>
        /// 現在のindex
        /// </summary>
        private int CurrentSceneIndex { get; set; }

        /// <summary>
        /// 次のシーンに進む
        /// </summary>
        public void GoToNextScene()
        {
            // With 3 scenes, index 2 is the last, so the next call wraps to 0; with an empty list,
            // Count - 1 is -1 and the index stays at 0.
            if (this.CurrentSceneIndex < this.Scenes.Count - 1)
            {
                ++this.CurrentSceneIndex;
            }
            else
            {
                this.CurrentSceneIndex = 0;
            }

        }

        /// <summary>
        /// 前のシーンに戻る
        /// </summary>
        public void BackToPreviousScene()
        {
            if (this.CurrentSceneIndex > 0)
            {
                --this.CurrentSceneIndex;
            }
            else
            {
                // From index 0 with 3 scenes this moves to 2; with an empty list it sets -1, which
                // CurrentScene turns into null.
                this.CurrentSceneIndex = this.Scenes.Count - 1;
            }
        }

        /// <summary>
        /// indexのリセット
        /// </summary>
        public void ResetIndex()
        {
            this.CurrentSceneIndex = 0;
        }
    }
}
