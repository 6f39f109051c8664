namespace melnetra.xamarin.DataAccesses {
    /// <summary>
    /// Holds the service root and timeout, both fixed at construction.
    /// </summary>
    public abstract class RepositoryBase
    {
        /// <summary>
        /// A trailing "/" of apiUrl is dropped, since callers add one.
        /// </summary>
        public RepositoryBase(string apiUrl, int timeOut)
        {
            ApiUrl = apiUrl.TrimEnd('/');
            TimeOut = timeOut;
        }

        protected string ApiUrl { get; private set; }
        protected int TimeOut { get; private set; }
    }
}
