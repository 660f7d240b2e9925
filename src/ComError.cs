using QBridge_I2C_USB;


namespace SerialCommunication
{
    public enum Communication_Protocol { Regular, BCOM, KCOM, RCOM ,None};
    public enum ComError { NoError, MessageCorrupted, TimeOut, CheckSumError, NackRecieved, WrongRcomResponse, NO_ERROR = NoError, NO_COM_ERROR = NoError, ERROR_OK = NoError, COM_OK = NoError, ComErrorNone = NoError, Success = NoError, None = NoError, OK = NoError }                  // 'NoError' must have value 0
}
