/*
 * Collects a printer address that the user types as IPv4, IPv6 or hostname. The constructor reads
 * the connection use case's stored IP search info. If that info holds an address and a selected
 * type, it fills the matching field back in. Going Next writes the field that matches
 * SelectedIPSearchType back to the info, and going Back clears it. The three address properties
 * are plain auto-properties, while the selected type goes through the view-state helpers.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// The input ip address view model
    /// </summary>
    public class InputIPAddressViewModel : ESetupViewModelBase
    {
        #region Constructor

        public InputIPAddressViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Enable, ExitButtonState.Enable)
        {
            this.esUseCase = ExtractAppUseCase<IESetupConnectionUseCase>();
            // Holds the use case's info object as it was at construction; PreBackProcess clears
            // this same object.
            this.msIPSearch = this.esUseCase?.IPSearchInfo;
            // Earlier input is restored only when an address was stored and its type is not
            // NOSELECTED. Otherwise the fields stay empty and the type keeps its IPv4 default.
            if (!string.IsNullOrEmpty(this.msIPSearch?.Address))
            {
                if (this.msIPSearch?.IpSearchType != IPSearchType.NOSELECTED)
                {
                    UpdateViewIPSearchInfo(this.msIPSearch);
                }
            }

            // The entered address is saved before moving on; the lambda always returns true.
            this.PreNextProcess = (() =>
            {
                this.UpdateESetupIPSearchInfo();
                return true;
            });

            // Going back calls ClearIPSearchInfo on the stored info; the lambda always returns
            // true.
            this.PreBackProcess = (() =>
            {
                this.msIPSearch.ClearIPSearchInfo();
                return true;
            });

            this.OpenWebManualCommand = this.RegisterCommand(() =>
            {
                this.esUseCase.OpenWebViaBrowser("InputIPAddressViewModel");
            }, nameof(this.OpenWebManualCommand));
        }

        #endregion Constructor

        #region Fields

        private readonly IESetupConnectionUseCase esUseCase;
        private readonly IESetupIPSearchInfo msIPSearch;
        /// <summary>
        /// Backing field for SelectedIPSearchType; reads fall back to IPv4 through
        /// GetViewStateProperty.
        /// </summary>
        private IPSearchType selectedIPSearchType;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets or sets the IPv4 address.
        /// </summary>
        /// <value>
        /// The IPv4 address.
        /// </value>
        public string IPv4Address { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the IPv6 address.
        /// </summary>
        /// <value>
        /// The IPv6 address.
        /// </value>
        public string IPv6Address { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the hostname.
        /// </summary>
        /// <value>
        /// The hostname.
        /// </value>
        public string Hostname { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the IP search type.
        /// </summary>
        /// <value>
        /// The IP search type.
        /// </value>
        public IPSearchType SelectedIPSearchType
        {
            get
            {
                return this.GetViewStateProperty<IPSearchType>(ref this.selectedIPSearchType, IPSearchType.IPv4);
            }

            set
            {
                this.SetViewStateProperty(ref this.selectedIPSearchType, value);
            }
        }
        #endregion Properties

        #region Commands

        public CommandExecutor OpenWebManualCommand { get; set; }

        #endregion Commands

        #region Private Methods

        /// <summary>
        /// Updates the e setup ip search information.
        /// </summary>
        private void UpdateESetupIPSearchInfo()
        {
            string targetAddress = string.Empty;

            // Only the field for the selected type is sent. For example, with Hostname selected, a
            // typed IPv4 address is ignored. Any other type, such as NOSELECTED, sends an empty
            // address.
            switch (this.SelectedIPSearchType)
            {
                case IPSearchType.IPv4:
                    targetAddress = this.IPv4Address;
                    break;

                case IPSearchType.IPv6:
                    targetAddress = this.IPv6Address;
                    break;

                case IPSearchType.Hostname:
                    targetAddress = this.Hostname;
                    break;
            }

            // The write goes through esUseCase.IPSearchInfo as read at this moment, together with
            // the selected type.
            this.esUseCase.IPSearchInfo.UpdateIPSearchInfo(targetAddress, this.SelectedIPSearchType);
        }

        /// <summary>
        /// Updates the UpdateViewIPSearchInfo.
        /// </summary>
        private void UpdateViewIPSearchInfo(IESetupIPSearchInfo msIPSearch)
        {
            // The type is copied before the address check, so the stored type is shown even if its
            // address were empty.
            this.SelectedIPSearchType = msIPSearch.IpSearchType;
            if (!string.IsNullOrEmpty(msIPSearch?.Address))
            {
                // The address goes only into the field matching the stored type; the other fields
                // keep their empty defaults.
                switch (msIPSearch?.IpSearchType)
                {
                    case IPSearchType.IPv4:
                        IPv4Address = msIPSearch?.Address;
                        break;

                    case IPSearchType.IPv6:
                        IPv6Address = msIPSearch?.Address;
                        break;

                    case IPSearchType.Hostname:
                        Hostname = msIPSearch?.Address;
                        break;
                }
            }
        }

        #endregion Private Methods
    }
}
