/*
 * Contract to save a configuration control file and load it, with the load returning a bool.
 */
namespace Configuration_Control_NS
{
    interface IConfigurationControlManager
    {
        void SaveConfigControlFile();
        bool LoadConfigControlFile();
    }
}
