/*
 * An immutable pair of name and value strings, set once through the constructor.
 */
namespace ATP.Configuration_Control
{
    public class Config_Control_Section_Data
    {
        public string ParamName { get; private set; }
        public string ParamValue { get; private set; }

        public Config_Control_Section_Data(string parameterName, string paramValue)
        {
            this.ParamName = parameterName;
            this.ParamValue = paramValue;
        }
    }
}
