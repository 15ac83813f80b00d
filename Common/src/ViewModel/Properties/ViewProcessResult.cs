namespace Selnevel.IJ.Common.ViewModel.Properties
{
    /// <summary>
    /// Outcome of a view process (startup, pre-next, pre-back, pre-auto-navigate) or of an app
    /// use case called by one. The callers name the same outcome in several spellings: a use case
    /// returns Success or Failure and the screen compares with Normal, Next, COMPLETE, Error or
    /// ERROR, a search returns Cancel and the screen compares with Aborted. Every spelling of
    /// one outcome therefore has the same value. Zero is left unnamed: a result nothing set.
    /// </summary>
    public enum ViewProcessResult
    {
        /// <summary>The step succeeded.</summary>
        Success = 1,

        /// <summary>Same as <see cref="Success"/>.</summary>
        SUCCESS = Success,

        /// <summary>Same as <see cref="Success"/>: the step ended normally.</summary>
        Normal = Success,

        /// <summary>Same as <see cref="Success"/>: the step found what it waited for.</summary>
        Next = Success,

        /// <summary>Same as <see cref="Success"/>: the step completed.</summary>
        Completed = Success,

        /// <summary>Same as <see cref="Success"/>.</summary>
        COMPLETE = Success,

        /// <summary>The step failed.</summary>
        Failure = 2,

        /// <summary>Same as <see cref="Failure"/>.</summary>
        FAILURE = Failure,

        /// <summary>Same as <see cref="Failure"/>.</summary>
        Fail = Failure,

        /// <summary>Same as <see cref="Failure"/>.</summary>
        FAIL = Failure,

        /// <summary>Same as <see cref="Failure"/>: the download screens read a failed download as Error.</summary>
        Error = Failure,

        /// <summary>Same as <see cref="Failure"/>.</summary>
        ERROR = Failure,

        /// <summary>The step was cancelled or timed out.</summary>
        Cancel = 3,

        /// <summary>Same as <see cref="Cancel"/>.</summary>
        CANCEL = Cancel,

        /// <summary>Same as <see cref="Cancel"/>: a search that was stopped.</summary>
        Aborted = Cancel,
    }
}
