/*
 * Turns a list of version names into string parameters, fills each one's expected value from the
 * configuration control file, and marks each value read from the unit as Pass or Fail.
 * Init_Parameters must run first, because it stores the section name and the version names that
 * Load_Versions_File looks up; parameter i always stands for name i. Load_Versions_File may run at
 * once or later, and until a load succeeds UpdateVersion fails every parameter.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Configuration_Control_NS;

namespace ATP.Tests
{
	/// <summary>
	/// Versions test: one string parameter for each version name, its expected value read from the
	/// configuration control file (the section named by the test's version description).
	/// </summary>
	public class VersionTest_Base : ParameterizedListTestForm
	{
		#region Members
		public const string VERSIONS_VERSION_NOT_SET_YET = "Not Set Yet!";
		public const string VERSIONS_PROJECT_NAME = "ProjectName";
		/// <summary>
		/// Static, and read only when the manager is first created, so changing it after the first
		/// load does not affect that manager.
		/// </summary>
		public static string VERSIONS_FILE_NAME = "config_control.ini";

		protected string VERSION_DESCRIPTION = "";
		protected Configuration_Control_Manager m_configuration_Control_Manager = null;
		protected string[] m_arVersionsNames_Base = new string[0];
		protected bool m_bVersionsLoaded = false;
		public bool m_b_Load_Versions_At_Initialize = true;
		public Unit_Type m_Unit_Type = Unit_Type.None;
		#endregion

		#region Versions
		protected void Init_Parameters(string versionDescription, string[] versionsNames)
		{
			VERSION_DESCRIPTION = versionDescription;
			m_arVersionsNames_Base = (string[])versionsNames.Clone();
			m_arParameters.Clear();
			for (int i = 0; i < m_arVersionsNames_Base.Length; i++)
			{
				ParameterStruct arParameter = new ParameterStruct(m_arVersionsNames_Base[i]);
				arParameter.ParamIsStringParam = true;
				// The name-only constructor marks the parameter as pass/fail; the flag is cleared
				// here so that the version string decides the result.
				arParameter.UseAsPassFailParameter = false;
				m_arParameters.Add(arParameter);
			}
			// When this flag is false, the caller must call Load_Versions_File itself.
			if (m_b_Load_Versions_At_Initialize)
				Load_Versions_File();
		}

		/// <summary>Reads the expected versions from the configuration control file.</summary>
		protected virtual void Load_Versions_File()
		{
			try
			{
				// The manager is created once and reused on later loads.
				if (m_configuration_Control_Manager == null)
					m_configuration_Control_Manager = new Configuration_Control_Manager(VERSIONS_FILE_NAME);
				if (!m_configuration_Control_Manager.LoadConfigControlFile())
					throw new Exception("Can't find the file '" + VERSIONS_FILE_NAME + "'.");
				for (int i = 0; i < m_arVersionsNames_Base.Length; i++)
				{
					string strVersion = m_configuration_Control_Manager.GetParameterValue(VERSION_DESCRIPTION, m_arVersionsNames_Base[i]);
					// Compared in lower case, so any casing of the placeholder stops the load.
					// Expected values already set for earlier names stay, but m_bVersionsLoaded is
					// not set.
					if (strVersion.ToLower() == VERSIONS_VERSION_NOT_SET_YET.ToLower())
						throw new Exception("'" + m_arVersionsNames_Base[i] + "' version is not set!");
					m_arParameters[i].paramExpectedResultPrint = strVersion;
				}
				m_bVersionsLoaded = true;
			}
			catch (Exception ex)
			{
				// Errors are shown to the operator and are not rethrown.
				MessageBox.Show("Error while trying to load versions file for '" + TestName + "'!" + Environment.NewLine + Environment.NewLine + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		/// <summary>Compares the version read from the unit with the expected one and shows the result.</summary>
		protected void UpdateVersion(int index)
		{
			ParameterStruct param = m_arParameters[index];
			// Only the value read from the unit is trimmed, and the match is exact and
			// case-sensitive: " 2.1" matches an expected "2.1", but "2.1a" does not. VersionTest
			// calls this method through Invoke, so it runs on the UI thread.
			if (m_bVersionsLoaded && param.paramValueString.Trim() == param.paramExpectedResultPrint)
				param.paramStatus = TestStatus.Pass;
			else
				param.paramStatus = TestStatus.Fail;
			UpdateValues(index);
		}
		#endregion
	}
}
