using normeto.opti.utilities;

namespace normeto.libs.Import
{
    /// <summary>
    /// A pair of DataWrapper objects, for easier handling
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class DataWrapperPair<T>
        where T: DataWrapper
    {
        /// <summary>
        /// The imported wrapper, and the wrapper for the existing record it is paired with.
        /// </summary>
        public T importDataWrap;
        public T existingDataWrap;

        /// <summary>
        /// Either side may be null. Nothing here checks them.
        /// </summary>
        public DataWrapperPair(T importDataWrap, T existingDataWrap)
        {
            this.importDataWrap = importDataWrap;
            this.existingDataWrap = existingDataWrap;
        }
    }
}
