/*
 * Builds the ESP screen by loading the EULA text and the ESP wording for the current executable
 * language, then filling the five ESP text properties inherited from EspViewModelBase. All of this
 * work happens in the constructor.
 */
using System.Collections.Generic;

using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.ViewModels.Common;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// 画面番号：910〜915 ESP 画面.
    /// </summary>
    public sealed class EspViewModel : EspViewModelBase
    {
        /// <summary>     
        /// UseCase 
        /// </summary>
        private readonly IESetupMyPreparationUseCase msUseCase;

        /// <summary>
        /// EspEula.txt ファイルのテキスト
        /// </summary>
        private string eulaText;

        /// <summary>   
        /// Gets or sets EspEula.txt the text of the file.
        /// </summary>
        public string EspEulaText
        {
            get
            {
                return this.eulaText;
            }

            set
            {
                this.SetViewStateProperty<string>(ref this.eulaText, value);
            }
        }

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        /// <param name="objectArgs">objects array</param>
        public EspViewModel(object[] objectArgs)
            : base(objectArgs)
        {
            // The use case must be extracted first because both the EULA text and the wording are
            // read through it.
            this.msUseCase = this.ExtractAppUseCase<IESetupMyPreparationUseCase>();
            this.EspEulaText = this.msUseCase.GetEulaTextFromFile(CommonViewModelSettings.ExeLangCultureID);

            // The ID list from GetESPResourceIDList tells the use case which wording entries to
            // return, and SetResouceText later looks them up by those same IDs.
            Dictionary<string, string> resources = this.msUseCase.GetShowSendInfoEULA(
                CommonViewModelSettings.ExeLangCultureID,
                GetESPResourceIDList());

            // Each call fills one property; if an entry is missing from resources, or resources is
            // null, that property stays null because nothing has set it earlier.
            this.SetResouceText(resources, ESPControlType.ESP_TITLE);
            this.SetResouceText(resources, ESPControlType.ESP_MESSAGE);
            this.SetResouceText(resources, ESPControlType.ESP_FOOTER);
            this.SetResouceText(resources, ESPControlType.ESP_AGREEBTN);
            this.SetResouceText(resources, ESPControlType.ESP_DISAGREEBTN);
        }
    }
}
