/*
 * Enumerations for choosing a communication protocol and for reporting the result of an exchange.
 */
using QBridge_I2C_USB;


namespace SerialCommunication
{
    public enum Communication_Protocol { Regular, BCOM, KCOM, RCOM ,None};
    public enum ComError { NoError, MessageCorrupted, TimeOut, CheckSumError, NackRecieved, WrongRcomResponse }                  // 'NoError' must have value 0
}
