/*
 * Shared types: a structure of print layout values with the drawing surface and font for printing,
 * plus enumerations for test status, unit, video and amplifier state, and parameter-limit flags.
 */
using System;
using System.Drawing;

namespace ATP
{
    /// <summary>
    /// Define a structure to hold parameters to print
    /// </summary>
    public struct PrintInfoStruct
    {
        public float Page_Left;
        public float Page_Right;
        public float Page_Top;
        public float Page_Bottom;
        public float pageWidth;
        public float pageHeight;
        public float testName_Column;
        public float comment_Column;
        public float status_Column;
        public float measuredResult_Column;
        public float expectedResult_Column;

        public float testName_Text;
        public float comment_Text;
        public float status_Text;
        public float measuredResult_Text;
        public float expectedResult_Text;
        public float line_height;
        public float cur_y;
        public Graphics g;
        public Font printFont;
    }

    /// <summary>
    /// Unexecuted is 0, so a default TestStatus reads as unexecuted.
    /// </summary>
    public enum TestStatus { Unexecuted, Pass, Fail, Started, NA };

    public enum Unit_Type
    {
        None, Shoham_Without_I7, Shoham_With_I7, Operational
    };
    public enum Video_Type { PAL, SDI };
    public enum SDI_Amplifiers
    {
        Disconnected,               // Amplifier not present
        Disabled,               // Amplifier present but not started
        Activated,              // Amplifier present started
        NA                      // Not applict because amplifier no supported or acticated
    }


    /// <summary>
    /// These are combinable bits: UseMaxMin is 1|2 = 3 and IncludeMaxMin is 4|8 = 0xC. A test such
    /// as (value &amp; UseMinValue) != 0 therefore also holds for UseMaxMin.
    /// </summary>
    [Flags]
    public enum ParameterComparison
    {
        None = 0,
        UseMinValue = 1,
        UseMaxValue = 2,
        UseMaxMin = 3,
        IncludeMinValue = 4,
        IncludeMaxValue = 8,
        IncludeMaxMin = 0xC

    };
}
