/*
 * Adds a version-test base that uses config_control.ini as its versions file. It can attach a
 * Configuration_Control_Manager and can seed a section with every name in m_arVersionsNames_Base,
 * each set to VERSIONS_VERSION_NOT_SET_YET.
 */
using System;
using Configuration_Control_NS;

namespace ATP.Tests
{
	public class NewVersionTest_Base : VersionTest_Base
	{
        public const string VERSIONS_ATP_SOFTWARE_VERSION = "ATP_Software_Version";
        public const string VERSIONS_ATL_DOC_NO = "ATL_Doc_No";
        public const string VERSIONS_ATP_DOC_NO = "ATP_Doc_No";

        public string VersionDescription;
        
        public NewVersionTest_Base()
        {
            VERSIONS_FILE_NAME = "config_control.ini";
		}

        public void SetConfigurationControlManager(Configuration_Control_Manager configuration_Control_Manager)
        {
            m_configuration_Control_Manager = configuration_Control_Manager;
        }

        public void Create_Versions_File(Configuration_Control_Manager configuration_Control_Manager, string sectionName)
        {
            try
            {
                for (int i = 0; i < m_arVersionsNames_Base.Length; i++ )
                {
                    // One entry per name, all under the given section and all with the not-set
                    // placeholder.
                    configuration_Control_Manager.AddConfigControlData(sectionName, m_arVersionsNames_Base[i], VERSIONS_VERSION_NOT_SET_YET);
                }
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as a new exception that carries the test name and only
                // the inner exception's message.
                throw new Exception("Error while trying to create versions file for '" + this.TestName + "'." + Environment.NewLine + ex.Message);
            }
        }
    }
}
