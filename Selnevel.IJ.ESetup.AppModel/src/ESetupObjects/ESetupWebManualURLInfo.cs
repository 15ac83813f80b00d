/*
 * Pairs a manual type with its URL, both fixed in the constructor and read-only afterwards. The
 * struct constraint allows enum types such as WebManualPrivacyPolicyType to be used as T.
 */
#region using
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
#endregion

namespace Selnevel.IJ.ESetup.AppModel.ESetupObjects
{
    #region ESetupWebManualURLInfo
    /// <summary>
    /// Entity for ESetup Web manual's URL Info.
    /// </summary>
    public class ESetupWebManualURLInfo<T> : IESetupWebManualURLInfo<T> where T : struct
    {
        #region constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ESetupWebManualURLInfo{T}"/> class.
        /// </summary>
        /// <param name="manualType">manual Type</param>
        /// <param name="url">manual URL</param>
        public ESetupWebManualURLInfo(T manualType, string url)
        {
            this.ManualType = manualType;
            // The URL is stored exactly as given, so it may be null or empty.
            this.Url = url;
        }
        #endregion

        #region public properties
        /// <summary>
        /// Gets ManualType.
        /// </summary>
        public T ManualType { get; }

        /// <summary>
        /// Gets Url.
        /// </summary>
        public string Url { get; }
        #endregion
    }
    #endregion
}
