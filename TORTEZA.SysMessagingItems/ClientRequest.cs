using System.Linq;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// This class should serve as a command set for the objects running in the
    /// search solution.  Whenever an object request is received how the object
    /// deals with the search request is strictly dependent on what is stated in the
    /// request.  The contstants below are the currently understood request from outside
    /// services.
    /// </summary>
    public class ClientRequest
    {
        /// <summary>
        /// The INDEX command tells the running service to perform its function of indexing
        /// the documents of provided to the process.
        /// </summary>
        public const string INDEX = ":INDEX";

        /// <summary>
        /// The RESET command tells the running service to reset its variables that it
        /// uses for indexing and search routines.
        /// </summary>
        public const string RESET = ":ResetVariables";

        /// <summary>
        /// LOAD_DLL command tells the search server object to load the current and the most
        /// recent version of the dll that is used for searching.
        /// </summary>
        public const string LOAD_DLL = ":LoadDll";

        /// <summary>
        /// This command tells the search to perform its functionality searching the
        /// loaded index.
        /// </summary>
        public const string SEARCH = ":Search";

        /// <summary>
        /// This command tells the search server to create an instance of itself
        /// if an instance does not already exist.
        /// </summary>
        public const string CREATE = ":CreateInstance";

        /// <summary>
        /// This command asks the search server object if it is currently instantiated
        /// or not.
        /// </summary>
        public const string IS_INSTANTIATED = ":IsSearchObjectInstantiated";

        /// <summary>
        /// GET a list of fields for indexing from the Search Utility
        /// </summary>
        public const string GETLIST_OF_FIELDS = ":GetListOfFieldsForIndexing";

        /// <summary>
        /// This command gets the dll name and category from the specified xml file.
        /// </summary>
        public const string GETLIST_FROM_XML = ":GetDllNameAndCategoryFromXmlFile";

        /// <summary>
        /// This is a special case command in relation to messages that are passed around
        /// in the client messaging system.  This is not really a command, but will tell
        /// the search service that will pay the service attention that the parameters
        /// are being passed along with the message.  This makes it so the logic inside
        /// the search service can switch contexts and go read the parameters that were
        /// sent along.
        /// </summary>
        public const string PARAMS = ":PARAMS";
    }
}
