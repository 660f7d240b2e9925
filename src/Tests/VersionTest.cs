using System;

namespace ATP.Tests
{
	/// <summary>
	/// The unit's versions test: reads each version from the unit and compares it with the configuration control file.
	/// </summary>
	public class VersionTest : NewVersionTest_Base
	{
		#region Members
		// The default versions names of each unit type; a name's index is the one COM_GET_VERSION reads it by
		static readonly string[] ATP_VERSIONS_NAMES = { "CPU SW ver", "IMX8 SW ver", "FPGA ver", "DSP-A SW ver", "DSP-B SW ver", "DSP-D SW ver" };
		/// <summary>
		/// Operational units read only the first three versions, at the same indexes as the ATP
		/// list.
		/// </summary>
		static readonly string[] OPERATIONAL_VERSIONS_NAMES = { "CPU SW ver", "IMX8 SW ver", "FPGA ver" };
		#endregion

		#region C'tor
		public VersionTest()
		{
			m_strStartButtonText = "Get Versions";
		}

		public VersionTest(string testName) : this()
		{
			SetTestName(testName);
		}
		#endregion

		#region Versions
		/// <summary>Sets the versions parameters; null names take the unit type's default versions names.</summary>
		public bool Init_Versions_Parameters(string[] versionsDescriptions, string[] versionsNames)
		{
			if (versionsNames == null)
				versionsNames = m_Unit_Type == Unit_Type.Operational ? OPERATIONAL_VERSIONS_NAMES : ATP_VERSIONS_NAMES;
			return Init_Parameters(versionsDescriptions, versionsNames);
		}

		protected virtual bool Init_Parameters(string[] versionsDescriptions, string[] versionsNames)
		{
			Init_Parameters(VersionDescription, versionsNames);
			return true;
		}

		protected override void Thread_Function()
		{
			SerialCommunication.ComError eComError;

			for (int i = 0; i < m_arVersionsNames_Base.Length; i++)
			{
				if (!m_bThreadRun) return;

				UpdateTesting(i);

				// Copy the template because byte 2 is rewritten for each version.
				byte[] arCommand = (byte[])COM_GET_VERSION.Clone();
				// Byte 2 selects the version. The same index i also picks the parameter that
				// receives the reply.
				arCommand[2] = (byte)i;
				byte[] arBcomMessage = SendBcomMessage(arCommand, true, out eComError);

				if (eComError != SerialCommunication.ComError.NoError)
				{
					// The first communication error fails the test and stops the loop. Versions
					// not yet read stay as they were, and UpdateTestStatus is not reached.
					SetFail(true);
					ShowErrorMessageBox("Communication error: " + eComError.ToString());
					return;
				}

				m_arParameters[i].paramValueString = BcomProtocol.Bcom.GetMessage_String(arBcomMessage);
				// Invoke blocks this worker thread until UpdateVersion has run on the UI thread.
				this.Invoke(new InvokeDelegateInt(UpdateVersion), i);
			}

			UpdateTestStatus();
		}
		#endregion
	}
}
