namespace ByMeLib.Interfaces
{
    /// <summary>
    ///     Defines an interface to indicate the device memory usage information.
    /// </summary>
    public interface IMemoryUsageInfo
    {
        /// <summary>
        ///     Returns available external memory size.
        /// </summary>
        /// <returns>External memory size.</returns>
        long GetAvailableExternalMemorySize();

        /// <summary>
        ///     Returns total external memory size.
        /// </summary>
        /// <returns>External memory size.</returns>
        long GetTotalExternalMemorySize();

        /// <summary>
        ///     Returns available internal memory.
        /// </summary>
        long GetAvailableInternalMemorySize();

        /// <summary>
        ///     Returns total internal memory.
        /// </summary>
        long GetTotalInternalMemorySize();
    }
}
