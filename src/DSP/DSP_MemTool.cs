/*
 * Two enumerations: DSP names, with NOF last at 4, and field validity.
 */
using System.Windows.Forms;

namespace DSP
{
    public enum Dsp_Name { Dsp_A, Dsp_B, Dsp_E, Dsp_D, NOF }
    public enum FieldValue { VALID, INVALID, UNDEFINED }
}
