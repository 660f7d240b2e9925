/*
 * String constants for the configuration control file name and its keys.
 */
namespace ATP.Configuration_Control
{
    public static class Configuration_Control_Data
    {
        public const string FILENAME = "config_control.ini";
        /// <summary>
        /// The constants are joined at compile time, so ATP_VERSIONS is
        /// "VERSIONS_LIST.ATP_VERSIONS".
        /// </summary>
        public const string VERSIONS_PREFIX = "VERSIONS_LIST." ;

        public const string ATP_VERSIONS = VERSIONS_PREFIX + "ATP_VERSIONS";
        public const string OPERATIONAL_NAMER_VERSIONS = VERSIONS_PREFIX + "NAMER";
        public const string OPERATIONAL_EITAN_VERSIONS = VERSIONS_PREFIX + "EITAN";

        public const string ATL_DOC_DATA = "ATL_DOC_DATA";
        public const string ATP_DOC_DATA = "ATP_DOC_DATA";
    }

}
