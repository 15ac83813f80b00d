using Selnevel.IJ.Common.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>無線LANアダプタ有効化済み画面のViewModelクラス</summary>
    public class WirelessNicEnableViewModel : ESetupViewModelBase
    {
        #region コンストラクタ

        /// <summary>引数の初期化処理をした<see cref="WirelessNicEnableViewModel" />クラスの新しいインスタンスを初期化</summary>
        /// <param name="objectArgs">UC間やWindowで渡す引数</param>
        public WirelessNicEnableViewModel(object[] objectArgs) 
            : base(objectArgs, ExitButtonState.Show)
        {

        }

        #endregion コンストラクタ
    }
}
