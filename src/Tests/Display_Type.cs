/*
 * Enumerates two display types, the first member 0 and the second 1.
 */
using System.Windows.Forms;
using QBridge_I2C_USB;

namespace ATP.Tests
{
    public enum Display_Type { EITAN, NAMER }

}
