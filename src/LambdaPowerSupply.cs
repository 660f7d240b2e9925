using System;
using System.Linq;
using System.Text;
using System.IO.Ports;
using System.Globalization;

namespace LambdaPowerSupply
{
    /// <summary>
    /// Driver for a power supply on a serial line. There is one reply buffer and one wait event, so
    /// only one command should be waiting for a reply at a time. A reply is a run of bytes that
    /// ends in '\r' or in a pause of 50 ms.
    /// </summary>
    public class PowerSupply
    {
        // DataRecieve delegate decleration
        public delegate void CallbackDataReceive(byte[] data);
        // DataRecieve delegate reference, this is for PS data callback
        public CallbackDataReceive DataReceiveCallback = null;
        private SerialPort m_SerialPort = null;
        /// <summary>
        /// Holds the latest reply, which each data event replaces. It is null when an event read
        /// nothing before the timeout.
        /// </summary>
        private byte[] m_RecieveBuffer = null;
        /// <summary>
        /// Manual reset event. The data handler sets it only after a non-empty reply is stored, and
        /// SendCommand resets it before each write, so a wait only sees replies that came after
        /// that write.
        /// </summary>
        private System.Threading.ManualResetEvent m_Event = new System.Threading.ManualResetEvent(false);
        /// <summary>
        /// Also the stop condition of the polling thread started in OpenCom, so clearing it ends
        /// that thread.
        /// </summary>
        private bool m_bComOpen = false;
        /// <summary>
        /// Read timeout in milliseconds for the first bytes of a reply. SendCommand waits on its
        /// own 3000 ms limit, not on this value.
        /// </summary>
        public int MESSAGE_TIMEOUT = 2000;

       
        
        // Constructor
        
        public PowerSupply()
        {
            try
            {
              
                m_SerialPort = new SerialPort();
                // The handler is attached once for the life of the object, so reopening the port
                // after CloseCom needs no new subscription.
                m_SerialPort.DataReceived += new SerialDataReceivedEventHandler(m_SerialPort_PS_DataReceived);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        
        // The function define COM settings and open a serial port communication
        // 
        
        public bool OpenCom(string comName, int baudRate)
        {
            // Marks the case where the port was already open before this call, so the catch below
            // leaves that open port alone.
            bool bAlreadyConfigured = false;
            try
            {
                if (m_SerialPort.IsOpen)
                {
                    bAlreadyConfigured = true;
                    throw new Exception("Com allready open. Close it first!");
                }

                // These settings can only be changed while the port is closed, which the check
                // above ensures. Encoding.ASCII makes Write(string) send each command character as
                // one byte.
                m_SerialPort.PortName = comName;
                m_SerialPort.BaudRate = baudRate;
                m_SerialPort.DataBits = 8;
                m_SerialPort.Parity = Parity.None;
                m_SerialPort.StopBits = StopBits.One;
                m_SerialPort.Encoding = Encoding.ASCII;
                m_SerialPort.Open();
               


                // Set before the polling thread starts, because its loop runs only while this flag
                // is true.
                m_bComOpen = true;
                if (Type.GetType("Mono.Runtime") != null)    // Mono never raises DataReceived: poll the port for it
                    new System.Threading.Thread(() => { while (m_bComOpen && m_SerialPort.IsOpen) { try { if (m_SerialPort.BytesToRead > 0) m_SerialPort_PS_DataReceived(m_SerialPort, null); } catch { } System.Threading.Thread.Sleep(1); } }) { IsBackground = true }.Start();
                return true;

            }

            catch (Exception ex)
            {
                // Only a port opened by this call is closed again, so a failed reconfigure does
                // not cut a link opened earlier.
                if (m_SerialPort.IsOpen && !bAlreadyConfigured) m_SerialPort.Close();
                throw ex;
            }
        }

        
        // close serial port communication
        
        public void CloseCom()
        {
            try
            {
                // Cleared before Close so the polling loop stops. Because the flag is already
                // false when the catch runs, a failure inside Close is not rethrown.
                m_bComOpen = false;
                m_SerialPort.Close();
            }

            catch (Exception ex)
            {
                if (m_bComOpen) throw ex;
            }
        }
        // This function return true if communication set to open
        public bool Is_Com_Open()
        {
            return m_bComOpen;
        }

        
        // handler calls when aciqire data from serial port
        // if user intilized DataReceive delegate call delegate
        // 
        private void m_SerialPort_PS_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // Reads one reply into a 255 byte buffer. The first read waits up to MESSAGE_TIMEOUT,
            // and each later read waits only 50 ms. Reading stops when the last byte read so far
            // is '\r', after 50 ms of silence, or after 2000 ms with no data at all.
            try
            {

                // max message size is up to 255 bytes
                byte[] tmpBuffer = new byte[255];
                // This doubles as the write offset, so each read appends to the bytes already
                // held.
                int totalRead = 0;

                // number of bytes read
                int nRead = -1;

                // offset for byte array
                int nOffset = 0;

                // wait up to MESSAGE_TIMEOUT for the first characters
                m_SerialPort.ReadTimeout = MESSAGE_TIMEOUT;

                //loop read till we get exception (interval timeout) or
                //we read the terminating character
                while (nRead != 0)
                {

                    try
                    {
                        //Read data callback function.
                        //Get data from comm port
                        nRead = m_SerialPort.Read(tmpBuffer, nOffset, tmpBuffer.Length - nOffset);
                        totalRead += nRead;
                        nOffset = totalRead;

                        // Once bytes have arrived, a 50 ms gap counts as the end of the reply.
                        m_SerialPort.ReadTimeout = 50; // After fitst charcters are revcived we wait 50 mSec of no traffic.
                    }
                    catch (TimeoutException) //if traffic stop for longer than the read timeout
                    {
                        nRead = 0;
                    }

                    //Check for terminating character
                    if (nRead > 0 && tmpBuffer[totalRead - 1] == '\r')
                    {
                        break;
                    }

                }

                // Restored so the next data event again waits the full MESSAGE_TIMEOUT for its
                // first byte.
                m_SerialPort.ReadTimeout = MESSAGE_TIMEOUT;

                // The event is not set on an empty read, so a waiting SendCommand runs into its
                // own timeout.
                if (totalRead == 0)  //if no charcters revived, and wait time was expierd
                    m_RecieveBuffer = null;
                else  //if charcter revived
                {
                    m_RecieveBuffer = new byte[totalRead];
                    Array.Copy(tmpBuffer, m_RecieveBuffer, totalRead);
                    // Set only after the buffer is assigned, so the waiting thread reads the new
                    // reply and not the old one.
                    m_Event.Set();

                }
                // The callback gets a copy, so changes it makes cannot reach the buffer
                // SendCommand reads. It gets null when nothing arrived.
                if (DataReceiveCallback != null)
                {
                    if (m_RecieveBuffer == null)
                        DataReceiveCallback(null);
                    else
                        DataReceiveCallback((byte[])m_RecieveBuffer.Clone());
                }
            }
            catch (Exception)
            {
                // not rethrown: nothing catches it on the port's event thread
            }
        }

        // send command to unit
        private string SendCommand(string command)
        {
            return SendCommand(command, true);
        }

        /// <summary>
        /// Appends the '\r' terminator the unit expects. The reply keeps its trailing '\r', because
        /// only the part from the first NUL onwards is cut. A NUL at index 0 is left as it is,
        /// since the check needs an index above 0.
        /// </summary>
        private string SendCommand(string command, bool wait_For_answer)
        {
            try
            {
                command += "\r";
                // Must come before Write. If it came after, a reply to an earlier command could
                // satisfy this wait.
                m_Event.Reset();
                m_SerialPort.Write(command);
                // Returns "" without waiting. A reply that comes later still fills the buffer, but
                // the next SendCommand resets the event before it sends.
                if (wait_For_answer == false) return "";
                // Fixed 3000 ms limit for the whole reply, including the handler's own read
                // timeouts.
                bool ok = m_Event.WaitOne(3000, false);
                if (ok == false) throw new Exception("Receive Power Supply message Timeout!");
                // A missing or empty reply is reported with the same timeout message as an event
                // that never fired.
                if (m_RecieveBuffer == null) throw new Exception("Receive Power Supply message Timeout!");
                if (m_RecieveBuffer.Length == 0) throw new Exception("Receive Power Supply message Timeout!");
                string replyMessage = Encoding.ASCII.GetString(m_RecieveBuffer);
                if( replyMessage.IndexOf('\0') > 0 ) replyMessage = replyMessage.Substring(0, replyMessage.IndexOf('\0'));
                return replyMessage;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        // get the unit Model 
        public string GetModelIdentification()
        {
            try
            {
                string command = "IDN?";
                string ret = SendCommand(command);
                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // get the unit soft version
        public string GetSoftwareVersion()
        {
            try
            {
                string command = "REV?";
                string ret = SendCommand(command);
                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // get the unit serial number
        public string GetUnitSerialNumber()
        {
            try
            {
                string command = "SN?";
                string ret = SendCommand(command);
                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // get the unit Date – when the last test was done
        public string GetDateOfLastTest()
        {
            try
            {
                string command = "DATE?";
                string ret = SendCommand(command);
                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // Set the address of the unit for multi-drop communication. The unit address must be a numeric value [0 – 30].
        // wait for answer true
        public string SetAddress(int address)
        {
            try
            {
                // The range is checked before anything is written, so a bad value sends nothing to
                // the unit.
                if (address < 0 || address > 30) throw new Exception("Address must be between 0 to 30!");
                string command = "ADR " + address.ToString();
                string ret = SendCommand(command);
                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // Clearing the status registers
        // wait for answer true
        public string ClearStatusRegisters()
        {
            try
            {
                string command = "CLS";
                string ret = SendCommand(command);
                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        // Reset the unit
        // wait for answer true
        public string ResetUnit()
        {
            try
            {
                string command = "RST";
                string ret = SendCommand(command);
                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // The unit reverts from REMOTE mode to LOCAL mode when RS232 communications are lost. Included is a time delay to account for
        // communication breaks caused by device scans. When the RMT command is sent, this time delay is bypassed and remote mode is activated
        // and locked. The mode controls are as follows:
        // Mode A parameter
        //	0 Local Mode
        //  1 Remote Mode with ramping.
        //  2 Remote Mode without ramping.
        // wait for answer true
        public string SetRemoteMode(int mode)
        {
            try
            {
                if (mode < 0 || mode > 2) throw new Exception("Mode must be between 0 to 2!");
                string command = "RMT " + mode.ToString();
                string ret = SendCommand(command);
                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // This command queries the remote mode
        public string GetRemoteMode()
        {
            try
            {
                string command = "RMT?";
                string ret = SendCommand(command);
                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // Interrogate the MDAV bit to  see if sufficient time has passed for the current conversion cycle to be valid.
        public string GetMD_ModeStatus()
        {
            try
            {
                string command = "MDAV?";
                string ret = SendCommand(command);
                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // set voltage to output
        //wait to answer equl true
        public string SetOutputVoltage(decimal voltage)
        {
            return SetOutputVoltage(voltage, true);
        }

        public string SetOutputVoltage(decimal voltage, bool wait_For_Answer)
        {
            try
            {
                if (voltage < 0 || voltage > 40) throw new Exception("voltage must be between 0 to 40!");
                // The invariant culture keeps '.' as the decimal point whatever the machine's
                // locale, for example 12.5 becomes "PV 12.5\r".
                string command = "PV " + voltage.ToString(CultureInfo.InvariantCulture);
                // With wait_For_Answer false this returns "" and does not check that the unit
                // replied.
                string ret = SendCommand(command, wait_For_Answer);
                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // Request data on the output voltage programmed level
        public string GetOutputVoltage()
        {
            try
            {
                string command = "PV?";
                string ret = SendCommand(command);
                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        // return the output voltage, fraction round to 3
        public decimal GetActualOutputVoltage()
        {
            try
            {
                string command = "MV?";
                // decimal.Parse accepts the trailing '\r' as white space, but any non-numeric
                // reply throws a FormatException. Round to 3 places uses round-half-to-even, so
                // 12.34567 gives 12.346 and 1.0005 gives 1.000.
                decimal ret = decimal.Parse(SendCommand(command), CultureInfo.InvariantCulture);     
                ret = decimal.Round(ret,3);
                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // Set the current limit value
        public string SetOutputCurrent(decimal amperes)
        {
            try
            {
                if (amperes < 0 || amperes > 38) throw new Exception("Amperes must be between 0 to 38!");
                string command = "PC " + amperes.ToString(CultureInfo.InvariantCulture);
                string ret = SendCommand(command);
                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // Request the current limit programmed level
        public string GetOutputCurrent()
        {
            try
            {
                string command = "PC?";
                string ret = SendCommand(command);
                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // Query the programmed output current value.
        public decimal GetActualOutputCurrent()
        {
            try
            {
                string command = "MC?";
                // Same parsing and rounding as the voltage reading. A reply of "3.1415" gives
                // 3.142.
                decimal ret = decimal.Parse(SendCommand(command), CultureInfo.InvariantCulture);
                ret = decimal.Round(ret, 3);
                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // Retrieve voltage and current monitor values in a single 
        // command. 
        public string GetVoltageAndCurrentData()
        {
            try
            {
                string command = "DVC?";
                string ret = SendCommand(command);
                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // Turn the Output ON or OFF
        public string SetOutStatus(int outStatus)
        {
            try
            {
                if (outStatus < 0 || outStatus > 1) throw new Exception("Out status must be between 0 to 1!");
                string command = "OUT " + outStatus.ToString();
                string ret = SendCommand(command);
                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // Request the output status
        public string GetOutStatus()
        {
            try
            {
                string command = "OUT?";
                string ret = SendCommand(command);
                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // Turn the Foldback Protection ON or OFF
        public string SetFoldbackStatus(int FoldbackStatus)
        {
            try
            {
                if (FoldbackStatus < 0 || FoldbackStatus > 1) throw new Exception("FOLD status must be between 0 to 1!");
                string command = "FLD " + FoldbackStatus.ToString();
                string ret = SendCommand(command);
                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // Request the Foldback Protection status.
        public string GetFoldbackStatus()
        {
            try
            {
                string command = "FLD?";
                string ret = SendCommand(command);
                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // Selects the delay (in addition to the 25mS at turn ON) in
        // seconds, from when the FOLD signal causes the
        // unit’s output to shut down to when the unit tries to
        // restart. (max 255)
        public string AddSecondsToFoldbackDelay(int FoldbackSeconds)
        {
            try
            {
                if (FoldbackSeconds < 0 || FoldbackSeconds > 255) throw new Exception("Foldback Seconds must be between 0 to 255!");
                string command = "FBD " + FoldbackSeconds.ToString();
                string ret = SendCommand(command);
                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // Request FOLDBACK delay time in addition to 25
        // mSec for power supply turn ON. (default is 3,00
        // Sec)
        public string GetFoldbackAddedDelay()
        {
            try
            {
                string command = "FBD?";
                string ret = SendCommand(command);
                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // Resetting the FOLDBACK delay time to 3
        // Seconds
        public string ResetFoldbackAddedDelay()
        {
            try
            {
                string command = "FBDRST";
                string ret = SendCommand(command);
                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // Selecting OVP set level
        public string SetOVP_Level(float OVP_Level)
        {
            try
            {
                // The float is formatted with the invariant culture, so 12.5f is sent as "OVP
                // 12.5".
                if (OVP_Level < 2 || OVP_Level > 44) throw new Exception("OVP level must be between 2 to 44!");
                string command = "OVP " + OVP_Level.ToString(CultureInfo.InvariantCulture);
                string ret = SendCommand(command);
                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // Gets OVP set level
        public string GetOVP_Level()
        {
            try
            {
                string command = "OVP?";
                string ret = SendCommand(command);
                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // Sets the OVP lIEVEL to maximum (no over voltage protection)
        public string SetMaximumOVP_Level()
        {
            try
            {
                string command = "OVM";
                string ret = SendCommand(command);
                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // Selecting UVR set level
        public string SetUVL_Level(float UVL_Level)
        {
            try
            {
                if (UVL_Level < 0 || UVL_Level > 38) throw new Exception("UVL level must be between 0 to 38!");
                string command = "UVL " + UVL_Level.ToString(CultureInfo.InvariantCulture);
                string ret = SendCommand(command);
                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // Gets UVR set level
        public string GetUVL_Level()
        {
            try
            {
                string command = "UVL?";
                string ret = SendCommand(command);
                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // Intended to ensure that AC power is applied to the power
        // supply before the output voltage can be turned on.
        public string SetAST_Status(int astStatus)
        {
            try
            {
                if (astStatus < 0 || astStatus > 1) throw new Exception("AST status must be between 0 to 1!");
                string command = "AST " + astStatus.ToString();
                string ret = SendCommand(command);
                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // Queries the status of Auto-Start. If on (1), the power
        // supply will set an output voltage.
        public string GetAST_Status()
        {
            try
            {
                string command = "AST?";
                string ret = SendCommand(command);
                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // Saves the present state variables to the non-volatile
        // EEPROM memory. The saved variables are
        // restored at AC turn ON
        //or
        // Saves all state variables to a nonvolatile area so that
        // they will be restored at AC turn ON.
        public string SavesPresentSettings()
        {
            try
            {
                string command = "SAV";
                string ret = SendCommand(command);
                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // Recalls and sets the last saved settings from
        // power supply to the default state at power-up.
        public string RecallsLastSettings()
        {
            try
            {
                string command = "RCL";
                string ret = SendCommand(command);
                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // Returns the configuration of the power supply -
        // combination Q + external MDIF8P operational or
        // Q only operational.
        public string GetPowerSupplyOperationMode()
        {
            try
            {
                string command = "MODE?";
                string ret = SendCommand(command);
                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // Returns the Master/Slave state of the unit.
        public string GetMasterSlaveSettings()
        {
            try
            {
                string command = "MS?";
                string ret = SendCommand(command);
                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // Setting the low pass filter to be either 18, 23 or 46 Hz.
        // 18 Hz default.
        public string SetLowPassFilterFrequency(int frequency)
        {
            try
            {
                // Only these three values are accepted; any other number, such as 20, throws
                // before anything is sent.
                if (frequency != 18 && frequency != 23 && frequency != 46) throw new Exception("Frequency must be 18, 23 or 46!");
                string command = "FILTER " + frequency.ToString();
                string ret = SendCommand(command);
                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // Queries the present value of the low pass filter.
        public string GetLowPassFilterFrequency()
        {
            try
            {
                string command = "FILTER?";
                string ret = SendCommand(command);
                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }



        // Waits until the measured output voltage reaches the requested voltage
        public void WaitForOutputVoltage(decimal voltage)
        {
            try
            {

                // Start time for the 7 second limit, measured from before the first reading.
                TimeSpan ts1 = new TimeSpan(DateTime.Now.Ticks);
                decimal V;
                do
                {
                    V = this.GetActualOutputVoltage();
                    TimeSpan ts2 = new TimeSpan(DateTime.Now.Ticks);
                    // The limit is checked after each reading, and one reading can block up to 3
                    // s. So the timeout can fire some time after the 7 s mark has passed.
                    if (ts2.TotalMilliseconds - ts1.TotalMilliseconds > 1000 * 7)
                    {
                        throw new Exception("Timeout at 'WaitForOutputVoltage'!");
                    }

                    // The tolerance is 0.05 V on either side. With a target of 12, a reading of
                    // 11.96 ends the loop and 11.94 reads again. While out of tolerance, readings
                    // follow each other with no pause.
                    if (Math.Abs(voltage - V) <= (decimal).05) System.Threading.Thread.Sleep(10);
                }
                while (Math.Abs(voltage - V) > (decimal)(.05));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }





    }
}
