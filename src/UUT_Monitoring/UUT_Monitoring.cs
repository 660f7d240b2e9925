/*
 * Status enumerations for communication and temperature, each with an UNEXECUTED member.
 */
namespace ATP.UUT_Monitoring
{
    public enum Communication_Status { VALID, INVALID, UNEXECUTED }
    public enum Temperature_Status { HOT, COLD, UNEXECUTED, ERROR }
}
