/*
 * Asks a Yes/No question held in SelectedYesNo and turns the answer into navigation.
 * NextButtonCommand reads the choice and runs InnerGotoWCYesCommand or InnerGotoWCNoCommand.
 * OtherConnectIFCommand instead checks the connection use case's TargetPrinter and runs one of two
 * inner select commands. Every inner command only calls GoToNext(), so the paths differ only in
 * which registered command runs. The lambdas read the command properties at execution time, so the
 * order in which they are registered does not matter after construction.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// ESetup    WCKeyCheckViewModel
    /// </summary>
    public class WCKeyCheckViewModel
        : ESetupViewModelBase
    {
        #region constructor
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="objectArgs">array of object information</param>
        public WCKeyCheckViewModel(object[] objectArgs)
            : base(objectArgs, ExitButtonState.WebManual)
        {
            // Substance
            this.MsUseCase =
                this.ExtractAppUseCase<IESetupConnectionUseCase>();

            // NextButtonCommand
            this.NextButtonCommand = this.RegisterCommand(
                () =>
                {
                    // SelectedYesNo falls back to IsWCKeyExist.Empty until the view sets it, so
                    // pressing Next before a choice ends in the default case.
                    switch (this.SelectedYesNo)
                    {
                        // Yes
                        case IsWCKeyExist.Yes:
                            // Goes through the Yes inner command rather than calling GoToNext()
                            // directly, so this path is its own registered command.
                            this.InnerGotoWCYesCommand.Execute();
                            break;

                        // No
                        case IsWCKeyExist.No:
                            // Takes the No inner command, whose body is the same GoToNext() call
                            // as the Yes one.
                            this.InnerGotoWCNoCommand.Execute();
                            break;

                        // Covers Empty and any other value: no command runs and the view stays
                        // where it is.
                        default:
                            break;
                    }
                },
                nameof(this.NextButtonCommand),
                ViewCommandType.General);

            // InnerGotoWCYesCommand
            this.InnerGotoWCYesCommand = this.RegisterInnerCommand(
                () =>
                {
                    // not search
                    this.GoToNext();
                },
                nameof(this.InnerGotoWCYesCommand),
                ViewCommandType.General);

            // InnerGotoWCNoCommand
            this.InnerGotoWCNoCommand = this.RegisterInnerCommand(
                () =>
                {
                    // search another interface
                    this.GoToNext();
                },
                nameof(this.InnerGotoWCNoCommand),
                ViewCommandType.General);

            //OtherConnectIFCommand
            this.OtherConnectIFCommand = this.RegisterCommand(
                () =>
                {
                    // search another interface
                    if (this.MsUseCase.TargetPrinter == null)
                    {
                        // common
                        this.InnerSelectIFForCommonProductsCommand.Execute();
                    }
                    else
                    {
                        // unique
                        this.InnerSelectIFForUniqueProductsCommand.Execute();
                    }
                },
                nameof(this.OtherConnectIFCommand),
                ViewCommandType.General);

            // InnerSelectIFForUniqueProductsCommand
            this.InnerSelectIFForUniqueProductsCommand = this.RegisterInnerCommand(
                () =>
                {
                    // not search
                    this.GoToNext();
                },
            nameof(this.InnerSelectIFForUniqueProductsCommand),
            ViewCommandType.General);

            // Inner command for without connecting
            this.InnerSelectIFForCommonProductsCommand =
                this.RegisterInnerCommand(
                    () =>
                    {
                        // search another interface
                        this.GoToNext();
                    },
                    nameof(this.InnerSelectIFForCommonProductsCommand),
                    ViewCommandType.General);
        }
        #endregion

        #region properties
        /// <summary>
        /// next button command
        /// </summary>
        public CommandExecutor NextButtonCommand
        {
            // Set in the constructor; runs one of the two WC inner commands depending on
            // SelectedYesNo.
            get; set;
        }

        /// <summary>
        /// inner Goto WCYes Command
        /// </summary>
        public CommandExecutor InnerGotoWCYesCommand
        {
            // Executed by NextButtonCommand when the answer is Yes.
            get; set;
        }

        /// <summary>
        /// inner Goto WC No Command
        /// </summary>
        public CommandExecutor InnerGotoWCNoCommand
        {
            // Executed by NextButtonCommand when the answer is No; its body matches the Yes
            // command.
            get; set;
        }

        /// <summary>
        /// OtherConnectIFCommand 
        /// </summary>
        public CommandExecutor OtherConnectIFCommand
        {
            // Chooses a select command by MsUseCase.TargetPrinter: null runs the common-products
            // command, and any other value runs the unique-products one.
            get; set;
        }

        /// <summary>
        /// inner select if for unique products command
        /// </summary>
        public CommandExecutor InnerSelectIFForUniqueProductsCommand
        {
            // Runs when TargetPrinter is set; its body only calls GoToNext().
            get; set;
        }

        /// <summary>
        /// inner select if for common products command
        /// </summary>
        public CommandExecutor InnerSelectIFForCommonProductsCommand
        {
            // Runs when TargetPrinter is null; its body matches the unique-products command.
            get; set;
        }

        /// <summary>
        /// Is yes or no selected
        /// </summary>
        public IsWCKeyExist SelectedYesNo
        {
            get
            {
                // Returns the stored view state, with IsWCKeyExist.Empty passed as the fallback
                // value.
                return this.GetViewStateProperty<IsWCKeyExist>(
                    ref this.selectedYesNo,
                    Properties.IsWCKeyExist.Empty);
            }

            set
            {
                // Stores the choice through the view-state helper, so NextButtonCommand reads it
                // when Next is pressed.
                this.SetViewStateProperty<IsWCKeyExist>(
                                    ref this.selectedYesNo,
                                    value);
            }
        }
         /// <summary>
        /// check if WC key exsits of not
        /// </summary>
        private IsWCKeyExist selectedYesNo;

        /// <summary>
        /// obtain shart connection use case
        /// </summary>
        protected IESetupConnectionUseCase MsUseCase
        {
            // Get-only, so it stays the instance extracted in the constructor;
            // OtherConnectIFCommand reads its TargetPrinter each time it runs.
            get;
        }
        #endregion
    }
}
