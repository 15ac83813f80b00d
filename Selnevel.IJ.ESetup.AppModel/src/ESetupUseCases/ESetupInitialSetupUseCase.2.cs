using Selnevel.EP.Setup.Core.IUseCases;
using Selnevel.IJ.Common.AppModel.Base;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;

namespace Selnevel.IJ.ESetup.AppModel.ESetupUseCases
{
    /// <summary>
    /// This class implements the EP Initial Setup Use Case.
    /// </summary>
    public sealed class ESetupInitialSetupUseCase : AppUseCaseBase, IESetupInitialSetupUseCase
    {
        /// <summary>
        /// Adds no behavior of its own beyond what AppUseCaseBase provides for the wrapped use
        /// case.
        /// </summary>
        public ESetupInitialSetupUseCase(object useCase) : base(useCase) { }
    }
}
