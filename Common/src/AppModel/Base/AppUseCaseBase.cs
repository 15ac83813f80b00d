namespace Selnevel.IJ.Common.AppModel.Base
{
    /// <summary>
    /// Base of the app use cases that the screens call. Each wraps the core use case the
    /// use-case factory created for it.
    /// </summary>
    public abstract class AppUseCaseBase
    {
        /// <summary>
        /// Keeps the core use case.
        /// </summary>
        /// <param name="useCase">The core use case.</param>
        protected AppUseCaseBase(object useCase)
        {
            this.UseCase = useCase;
        }

        /// <summary>
        /// The core use case.
        /// </summary>
        protected object UseCase { get; }

        /// <summary>
        /// Ends the app use case. The core use case is ended by the use-case factory that
        /// created it.
        /// </summary>
        public virtual void Terminate()
        {
        }
    }
}
