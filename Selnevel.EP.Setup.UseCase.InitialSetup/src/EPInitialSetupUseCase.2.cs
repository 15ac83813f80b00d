/*
 * Declares EPInitialSetupUseCase, which adds no members of its own beyond passing its services to
 * UseCaseBase.
 */
using Selnevel.IJ.Common.Core.ModelBase;
using Selnevel.EP.Setup.Core.IUseCases;
using System.Collections.Generic;

namespace Selnevel.EP.Setup.UseCase.InitialSetup
{
    public class EPInitialSetupUseCase : UseCaseBase, IEPInitialSetupUseCase
    {
        /// <summary>
        /// The body is empty, so the service list goes to the base constructor unchanged.
        /// </summary>
        public EPInitialSetupUseCase(IEnumerable<object> serviceList) : base(serviceList)
        {
            
        }

    }
}
