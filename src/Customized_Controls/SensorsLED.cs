/*
 * Names three colors, with RED as 0, GREEN 1 and BLUE 2.
 */
using System.Windows.Forms;


namespace ATP.Customized_Controls
{
    public enum Sensors_Colors { RED, GREEN, BLUE }
}
