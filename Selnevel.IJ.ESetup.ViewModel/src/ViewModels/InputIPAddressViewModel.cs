/*
 * Takes a printer address typed as an IPv4 address, an IPv6 address or a host name, and stores it
 * in the connection use case's IP search info for the search screens. On construction it reloads a
 * stored address into the field that matches its stored search type, so the earlier entry
 * reappears. Going forward writes only the field for the selected type into the search info. Going
 * back clears the search info. A command opens the web manual, keyed by this class's name.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using System;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// Search Printer With IP Select IP View
    /// </summary>
    public class InputIPAddressViewModel : ESetupViewModelBase
    {
        /// <summary>
        /// Connection use case from the base class; its IPSearchInfo holds the address that the IP
        /// search screen reads.
        /// </summary>
        private readonly IESetupConnectionUseCase esUseCase;
        private readonly IESetupIPSearchInfo msIPSearch;

        /// <summary>
        ///  Ip v4 input address
        /// </summary>
        public string IPv4Address { get; set; } = string.Empty;
        /// <summary>
        ///  Ip v6 input address
        /// </summary>
        public string IPv6Address { get; set; } = string.Empty;
        /// <summary>
        ///  HostName input address
        /// </summary>
        public string Hostname { get; set; } = string.Empty;

        /// <summary>
        /// Backing field for SelectedIPSearchType; the getter passes IPv4 as the default to the
        /// view-state lookup.
        /// </summary>
        private IPSearchType selectedIPSearchType;
        /// <summary>
        ///  Selected Search Type for input
        /// </summary>
        public IPSearchType SelectedIPSearchType
        {
            get => GetViewStateProperty(ref selectedIPSearchType, IPSearchType.IPv4);
            set { SetViewStateProperty(ref selectedIPSearchType, value); }
        }

        /// <summary>
        /// command of open webmanual
        /// </summary>
        public CommandExecutor OpenWebManualCommand { get; set; }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="objectArgs">object args</param>
        public InputIPAddressViewModel(object[] objectArgs) : base(objectArgs, SkipBackState.Enable, ExitButtonState.Enable)
        {
            esUseCase = ExtractAppUseCase<IESetupConnectionUseCase>();
            msIPSearch = esUseCase?.IPSearchInfo;

            // if ip search info existed restore data from search information
            if (!string.IsNullOrEmpty(msIPSearch?.Address) && msIPSearch?.IpSearchType != 0)
            {
                // Restores only when both an address and a non-zero type are stored; for example,
                // a stored empty address leaves all three fields as empty strings.
                UpdateViewIPSearchInfo(msIPSearch);
            }

            // Always returns true, so the search info is written before every forward move and
            // never blocks it.
            PreNextProcess = () =>
            {
                UpdateESetupIPSearchInfo();
                return true;
            };

            PreBackProcess = () =>
            {
                // Clears the search info so the constructor's restore check finds no address on a
                // later visit.
                msIPSearch.ClearIPSearchInfo();
                return true;
            };

            OpenWebManualCommand = RegisterCommand(() =>
            {
                esUseCase.OpenWebViaBrowser(nameof(InputIPAddressViewModel));
            });
        }

        /// <summary>
        /// Picks the field that matches SelectedIPSearchType, for example IPv6Address when IPv6 is
        /// selected. An unmatched type sends an empty string with that type.
        /// </summary>
        private void UpdateESetupIPSearchInfo()
        {
            string address = string.Empty;

            switch (SelectedIPSearchType)
            {
                case IPSearchType.IPv4:
                    address = IPv4Address;
                    break;

                case IPSearchType.IPv6:
                    address = IPv6Address;
                    break;

                case IPSearchType.Hostname:
                    address = Hostname;
                    break;
                default:
                    break;
            }

            // Only the chosen field is sent, so text left in the other two fields is dropped.
            esUseCase.IPSearchInfo.UpdateIPSearchInfo(address, SelectedIPSearchType);
        }

        /// <summary>
        /// Update entry data from search information
        /// </summary>
        /// <param name="msIPSearch"> IP Search Information </param>
        private void UpdateViewIPSearchInfo(IESetupIPSearchInfo msIPSearch)
        {
            // Sets the type before the address, so the selected tab and the filled field agree.
            SelectedIPSearchType = msIPSearch.IpSearchType;

            if (!string.IsNullOrEmpty(msIPSearch?.Address))
            {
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
                    default:
                        break;
                }
            }
        }
    }
}
