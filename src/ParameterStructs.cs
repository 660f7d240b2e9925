/*
 * Holds the plain data that test forms keep for measured parameters and for parameters the
 * operator judges, along with list titles and an exception flagged for right-to-left text.
 * ParameterStruct carries a name, units, limits, a comparison rule, the value as a number or a
 * string, a status that starts as Unexecuted, and display flags. The other parameter classes carry
 * only a name, a status and a direction.
 */
using System;
using System.Drawing;

namespace ATP
{
	// A measured parameter of a test
	public class ParameterStruct
	{
		public string				paramName;
		public string				paramUnits;
		public decimal				paramMinValue;
		public decimal				paramMaxValue;
		public decimal				paramValue;
		/// <summary>
		/// Starts empty rather than null, so a string parameter can be trimmed and compared even
		/// before a value is read.
		/// </summary>
		public string				paramValueString = "";
		public TestStatus			paramStatus = TestStatus.Unexecuted;
		public ParameterComparison	comparison = ParameterComparison.None;
		public string				paramExpectedResultPrint;
		public bool					ParamRightToLeft = false;
		public bool					ParamIsStringParam = false;
		public bool					UseAsPassFailParameter = false;
		public bool					ShowParamValueAsHex = false;
		public bool					PrintParamStatus = true;

		public ParameterStruct()
		{
		}

		// A parameter that only passes or fails
		public ParameterStruct(string name)
		{
			paramName = name;
			UseAsPassFailParameter = true;
		}

		public ParameterStruct(string name, string units, decimal lowLimit, decimal highLimit, ParameterComparison comp, string expectedResultPrint)
			: this(name, units, lowLimit, highLimit, comp, expectedResultPrint, false)
		{
		}

		/// <summary>
		/// UseAsPassFailParameter is not set here, so it stays false.
		/// </summary>
		public ParameterStruct(string name, string units, decimal lowLimit, decimal highLimit, ParameterComparison comp, string expectedResultPrint, bool parameterRightToLeft)
		{
			paramName = name;
			paramUnits = units;
			paramMinValue = lowLimit;
			paramMaxValue = highLimit;
			comparison = comp;
			paramExpectedResultPrint = expectedResultPrint;
			ParamRightToLeft = parameterRightToLeft;
		}
	}

	// A parameter the operator passes or fails
	public class PassFailParameterStruct
	{
		public string		paramName;
		public TestStatus	paramStatus = TestStatus.Unexecuted;
		public bool			ParamRightToLeft = false;
	}

	// A video detection LED
	public class DetectionLedParameterStruct
	{
		public string		paramName;
		public TestStatus	paramStatus = TestStatus.Unexecuted;
		public bool			ParamRightToLeft = false;
	}

	// A title shown in a parameters list before parameter BeforeParameter
	public class TitleParameterStruct
	{
		public string Title { get; private set; }
		/// <summary>
		/// Index in the parameters list that the title appears before; it cannot change after
		/// construction.
		/// </summary>
		public int BeforeParameter { get; private set; }
		public Color LabelColor { get; set; } = Color.Black;
		/// <summary>
		/// Each instance creates its own Font.
		/// </summary>
		public Font LabelFont { get; set; } = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold);
		public bool LabelRTL { get; set; }

		public TitleParameterStruct(string title, int beforeParameter)
		{
			Title = title;
			BeforeParameter = beforeParameter;
		}
	}

	// An error whose message is right to left (Hebrew)
	public class RTL_Exception : Exception
	{
		public bool rtl_Exception = true;

		public RTL_Exception(string message) : base(message)
		{
		}
	}
}
