/*
 * Drives a USB-to-I2C bridge through the native MPUSB library: OpenUSB finds exactly one matching
 * device and opens its write and read pipes, and every I2C command then goes through the same
 * path. A command method clears the two shared 64-byte buffers, fills send_buf with the sync byte,
 * a command byte and arguments, and calls SendUSBCommand. That method appends an XOR checksum,
 * writes the packet, reads the reply into receive_buf and checks the reply's checksum, sync byte
 * and length. OpenUSB must succeed before any command, since SendReceivePacket refuses to send
 * while either pipe handle is invalid, and CloseUSB releases both handles.
 */
using System;
using System.Runtime.InteropServices;

namespace QBridge_I2C_USB
{
    public class QBridge_I2C_USB_API
    {
        const string DLL_FILE_NAME = "mpusbapi.dll";
        const string vid_pid = "vid_04d8&pid_000b";
        const string out_pipe = "\\MCHP_EP1";
        const string in_pipe = "\\MCHP_EP1";

        const UInt32 MPUSB_FAIL    = 0x00000000;
        const UInt32 MPUSB_SUCCESS = 0x00000001;
        const UInt32 MP_WRITE = 0;
        const UInt32 MP_READ = 1;
        const UInt32 MAX_NUM_MPUSB_DEV = 127;
        const int INVALID_HANDLE_VALUE = -1;
        /// <summary>
        /// Both pipe handles start as the invalid value; OpenUSB sets them, CloseUSB puts them
        /// back, and every send checks them against this value.
        /// </summary>
        private IntPtr myOutPipe = new IntPtr(INVALID_HANDLE_VALUE);
        private IntPtr myInPipe = new IntPtr(INVALID_HANDLE_VALUE);
        /// <summary>
        /// Shared by every command and cleared at the start of each, so a reply stays in
        /// receive_buf only until the next command; 64 bytes is also the largest packet
        /// SendReceivePacket accepts.
        /// </summary>
        byte[] send_buf = new byte[64];
        byte[] receive_buf = new byte[64];

        [DllImport(DLL_FILE_NAME, EntryPoint = "_MPUSBGetDLLVersion")]
        public static extern UInt32 MPUSBGetDLLVersion();
        [DllImport(DLL_FILE_NAME, EntryPoint = "_MPUSBGetDeviceCount")]
        public static extern UInt32 MPUSBGetDeviceCount(string pVID_PID);
        [DllImport(DLL_FILE_NAME, EntryPoint = "_MPUSBOpen")]
        public static extern IntPtr MPUSBOpen(UInt32 instance, string pVID_PID, string pEP, UInt32 dwDir, UInt32 dwReserved);
        [DllImport(DLL_FILE_NAME, EntryPoint = "_MPUSBWrite")]
        public static extern UInt32 MPUSBWrite(IntPtr handle, byte[] pData, UInt32 dwLen, out UInt32 pLength, UInt32 dwMilliseconds);
        [DllImport(DLL_FILE_NAME, EntryPoint = "_MPUSBRead")]
        public static extern UInt32 MPUSBRead(IntPtr handle, byte[] pData, UInt32 dwLen, out UInt32 pLength, UInt32 dwMilliseconds);
        [DllImport(DLL_FILE_NAME, EntryPoint = "_MPUSBReadInt")]
        public static extern UInt32 MPUSBReadInt(IntPtr handle, byte[] pData, UInt32 dwLen, ref UInt32 pLength, UInt32 dwMilliseconds);
        [DllImport(DLL_FILE_NAME, EntryPoint = "_MPUSBClose")]
        public static extern bool MPUSBClose(IntPtr handle);


        /// <summary>
        /// Maps the error code the bridge returns in byte 2 of a reply whose byte 1 is 0x65; codes
        /// 0x1 to 0xD have entries, with 0x7 and 0x8 giving the same value, and any other code,
        /// including 0, gives LAST_ERROR.
        /// </summary>
        public QP_ERROR TranslateI2CError(byte nIndex)
        {
           switch (nIndex)
           {
                case 0x1:
                  return QP_ERROR.I2C_NO_RD_DATA;
                case 0x2:
                  return QP_ERROR.I2C_WRITE_COLLISION;
                case 0x3:
                  return QP_ERROR.I2C_BUS_COLLISION;
                case 0x4:
                  return QP_ERROR.I2C_SALVE_NO_ACK;
                case 0x5:
                  return QP_ERROR.I2C_ACK_TIMEOUT;
                case 0x6:
                  return QP_ERROR.I2C_WRITE_TIMEOUT;
                case 0x7:
                  return QP_ERROR.I2C_START_BIT_ERROR;
                case 0x8:
                  return QP_ERROR.I2C_START_BIT_ERROR;
                case 0x9:
                  return QP_ERROR.I2C_RPTSTART_BIT_ERROR;
                case 0xA:
                  return QP_ERROR.I2C_INVALID_CMD;
                case 0xB:
                  return QP_ERROR.CHKSUM_ERR_SENT_CMD;
                case 0xC:
                  return QP_ERROR.NO_CMD_IDENTIFIER;
                case 0xD:
                  return QP_ERROR.I2C_TX_TIMEOUT;
                default:
                  return QP_ERROR.LAST_ERROR;

           }
        
        }
        public QP_ERROR OpenUSB()
        {
            try
            {
                IntPtr invalid_value = new IntPtr(INVALID_HANDLE_VALUE);

                // Exactly one attached device must match, because both pipes are then opened as
                // instance 0; none gives NO_DEVICE and two or more give MORE_THAN_ONE_INSTANCE
                // without opening anything.
                UInt32 dev_count = MPUSBGetDeviceCount(vid_pid);
                if (dev_count == 0){
                    return QP_ERROR.NO_DEVICE;
                }
                else if (dev_count != 1){
                    return QP_ERROR.MORE_THAN_ONE_INSTANCE;
                }    
               
                myOutPipe = MPUSBOpen(0, vid_pid, out_pipe, MP_WRITE, 0);
                myInPipe = MPUSBOpen(0, vid_pid, in_pipe, MP_READ, 0);
                // If either open failed, CloseUSB closes the one that did succeed and resets both
                // handles, so a later OpenUSB starts from the invalid state.
                if ((myOutPipe == invalid_value) || (myInPipe == invalid_value)){
                    CloseUSB();
                    return QP_ERROR.OPEN_DATA_PIPE_ERROR;
                }

                return QP_ERROR.SUCCESS;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Closes each valid pipe and resets it to the invalid value; an already invalid out pipe
        /// still lets the in pipe be closed and yields INVALID_USB_DATA_PIPE, while an invalid in
        /// pipe returns that code at once after the out pipe is handled.
        /// </summary>
        public QP_ERROR CloseUSB()
        {
            try
            {
                QP_ERROR res = QP_ERROR.SUCCESS;

                if (myOutPipe != new IntPtr(INVALID_HANDLE_VALUE))
                {
                    MPUSBClose(myOutPipe);  
                    myOutPipe = new IntPtr(INVALID_HANDLE_VALUE);
                }
                else
                {
                    res = QP_ERROR.INVALID_USB_DATA_PIPE;
                }

                if (myInPipe != new IntPtr(INVALID_HANDLE_VALUE))
                {
                    MPUSBClose(myInPipe);
                    myInPipe = new IntPtr(INVALID_HANDLE_VALUE);
                }
                else
                {
                    return QP_ERROR.INVALID_USB_DATA_PIPE;
                }

                return res;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Writes one packet and reads one reply, each with a 1000 ms timeout. ReceiveLength goes
        /// in as the number of bytes to ask for and comes back as the number actually read, which
        /// SendUSBCommand compares with what it asked for.
        /// </summary>
        private QP_ERROR SendReceivePacket(byte[] SendData, UInt32 SendLength, byte[] ReceiveData, ref UInt32 ReceiveLength)
        {
            try
            {
                if (SendLength > 64)
                    throw new Exception("SendLength > 0x40");

                if (myOutPipe != new IntPtr(INVALID_HANDLE_VALUE) && myInPipe != new IntPtr(INVALID_HANDLE_VALUE))
                {
                    UInt32 ret;
                    if (MPUSBWrite(myOutPipe, SendData, SendLength, out ret, 1000) == MPUSB_SUCCESS)
                    {
                        if (MPUSBRead(myInPipe, ReceiveData, ReceiveLength, out ReceiveLength, 1000) == MPUSB_SUCCESS)
                            return QP_ERROR.SUCCESS;
                        else
                            return QP_ERROR.USB_READ_ERROR;
                    }

                    return QP_ERROR.USB_WRITE_ERROR;

                }
                else
                {
                    return QP_ERROR.INVALID_HANDLE;  
                }
              
            } 
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// XORs the first totalByte bytes, the trailing checksum included, so a correct packet
        /// folds to zero. Example: 0x40, 0x4E, 0x0E gives 0x40 ^ 0x4E = 0x0E, then 0x0E ^ 0x0E = 0,
        /// so it passes.
        /// </summary>
        public bool VerifyChecksum(uint totalByte, byte[] PCData)
        {
            uint ii;

            byte checKsum     = PCData[0];
            for (ii = 1; ii < totalByte; ii++)
                checKsum ^= PCData[ii];

            if (checKsum == 0) return true; else return false;
        }

        /// <summary>
        /// Stores the XOR of the first totalByte bytes at index totalByte, so the array needs at
        /// least totalByte + 1 bytes; for 0x40, 0x4E it writes 0x0E at index 2.
        /// </summary>
        public void CalculateChecksum(uint totalByte, byte[] PCData)
        {
            uint ii;

            byte checKsum     = PCData[0];
            for (ii=1; ii<totalByte; ii++)
                checKsum ^= PCData[ii];

            //put checksum at the end of the data
            PCData[totalByte] = checKsum;            
        }
        private void CLR_I2C_BUF()
        {
            Array.Clear(send_buf, 0, send_buf.Length);
            Array.Clear(receive_buf, 0, receive_buf.Length);
           
        }

        private QP_ERROR SendUSBCommand(UInt32 nSendLength, ref UInt32 nRecvLength)
        {
            try
            {

                // The checksum is computed over the original length and written right after it, so
                // the packet sent is one byte longer; a 2-byte open command goes out as 3 bytes.
                nSendLength += 1; //Adding 1 bytes (checksum)

                CalculateChecksum(nSendLength-1,send_buf);

                QP_ERROR err;
                // Keeps the requested length because SendReceivePacket overwrites nRecvLength, and
                // through the ref also the caller's variable, with the count actually read.
                UInt32 nLength = nRecvLength;
                if ((err = SendReceivePacket(send_buf, nSendLength, receive_buf, ref nRecvLength)) == QP_ERROR.SUCCESS)//Send data & Recive date 
                {
                    // Checks run in order: empty reply, checksum, sync byte 0x40 echoed in byte 0,
                    // error marker 0x65 in byte 1 with its code in byte 2, and only then the
                    // length; a well-formed reply of any other length than requested gives
                    // I2C_NO_RD_DATA.
                    if (nRecvLength != 0)
                    {
                        if (VerifyChecksum(nRecvLength, receive_buf) == false)//CHECK CHKSUM ERROR  
                            return QP_ERROR.CHKSUM_ERR_RECV_CMD;

                        if (receive_buf[0x0] != 0x40)//Undefined code
                            return QP_ERROR.NO_CMD_IDENTIFIER;

                        if (receive_buf[0x1] == 0x65)//if error code
                            return TranslateI2CError(receive_buf[0x2]);
                        
                        if (nRecvLength == nLength)
                            return  QP_ERROR.SUCCESS;                       
                        else
                            return QP_ERROR.I2C_NO_RD_DATA;
                    }
                    else
                        return QP_ERROR.I2C_NO_RD_DATA;

                }
                else 
                {
                    return err; 
                }

               
            }
            catch
            {
                throw;
            }
        }

        public QP_ERROR I2COpen()
        {
            try
            {
                CLR_I2C_BUF();
                send_buf[0] = 0x40;			//Sync Byte
                send_buf[1] = 0x4E;			//I2C open command

                QP_ERROR err;
                // A reply without data is expected to be exactly 3 bytes; SendUSBCommand reports
                // I2C_NO_RD_DATA for any other length.
                UInt32 nRecvLength = 0x3;   //Write only
                UInt32 nSendLength = 0x2;
               
                err = SendUSBCommand(nSendLength, ref nRecvLength);
                
                return err;

            }
            catch
            {
                throw;
            }
        }
        public QP_ERROR I2CClose()
        { 

            try
            {
                CLR_I2C_BUF();
                send_buf[0] = 0x40;			//Sync Byte
                send_buf[1] = 0x43;			//I2C close command
                               
                QP_ERROR err;               
                UInt32 nRecvLength = 0x3; //Write only
                UInt32 nSendLength = 0x2;

                err = SendUSBCommand(nSendLength, ref nRecvLength);
               
                return err;

            }
            catch
            {
                throw;
            }
        }
        public QP_ERROR SetI2C100k()
        {
            try
            {                
                CLR_I2C_BUF();
                send_buf[0] = 0x40; //Sync Byte
                send_buf[1] = 0x42; //SetI2C Speed command
                send_buf[2] = 0x77; //I2C Speed identifier                 

                QP_ERROR err;
                UInt32 nRecvLength = 0x3; //Write only
                // Three bytes including the speed identifier, sent as four with the checksum.
                UInt32 nSendLength = 0x3;  

                err = SendUSBCommand(nSendLength, ref nRecvLength);

                return err;

            }
            catch
            {
                throw;
            }
        }        
        /// <summary>
        /// Reads up to 32 bytes starting at startAddress and returns them only on SUCCESS; on any
        /// other result receivedData is null.
        /// </summary>
        public QP_ERROR FastRd(int bytesToRead, UInt16 startAddress, out byte[] receivedData)
        {
            try
            {
                if (bytesToRead > 32) throw new Exception("bytesToRead>32");

                CLR_I2C_BUF();

                //Number of bytes to read
                byte regAdd = (byte)(bytesToRead);
                       
                //put data in send buf
                send_buf[0] = 0x40;			            //Sync Byte
                send_buf[1] = 0x46;                     //I2C Fast Read command 
                send_buf[2] = 0;                        //PMP address         
                // Bits 8 to 10 of startAddress go into the low bits of this byte and higher bits
                // are dropped; for startAddress 0x0312 this byte is 0x53 and byte 5 is 0x12.
                send_buf[3] = (byte)(0x50 | (((byte)(startAddress >> 8)) & 0x07)); //PMP registers selection   
                send_buf[4] = 0;                        // start address (high)
                send_buf[5] = (byte)(startAddress & 0x00FF); // start address (low)
                send_buf[6] = regAdd;

                UInt32 nSendLength = 7;
                // The reply carries two header bytes, the data and the checksum, so reading 16
                // bytes expects 19; the data is copied out from index 2.
                UInt32 nRecvLength = 3u + regAdd; //Add bytes to read
   
                
                QP_ERROR err = SendUSBCommand(nSendLength, ref nRecvLength);

                if (err == QP_ERROR.SUCCESS)
                {
                    receivedData = new byte[regAdd];
                    // 2 - data start index in receive_buf
                    Array.Copy(receive_buf, 2, receivedData, 0, regAdd);
                }
                else receivedData = null;
               
                return err;

            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Writes the first bytesToWrite bytes of Data starting at startAddress; Data must hold at
        /// least that many, and the reply is the 3-byte write-only acknowledgement.
        /// </summary>
        public QP_ERROR FastWr(int bytesToWrite, UInt16 startAddress, byte[] Data)
        {

            try
            {
                uint nRecvLength = 3;//Write only
                
                if (bytesToWrite > 30) throw new Exception("bytesToWrite>30");                

                CLR_I2C_BUF();
                                         
                // put data in send buf 
                send_buf[0] = 0x40;			            //Sync Byte
                send_buf[1] = 0x51;                     //I2C FastWrite command                              
                // Counts the two address bytes that follow plus the data; writing 4 bytes stores 6
                // here.
                send_buf[2] = (byte)(0x02 + bytesToWrite);    //# of data bytes to write + PMP address +PMP register selection
                // Bits 8 to 10 of startAddress are shifted left by one into this byte, unlike the
                // read command; for 0x0312 it is 0xA6, with 0x12 in byte 4.
                send_buf[3] = (byte)(0xA0 | (((byte)((startAddress >> 8) & 0x07)) << 1));  //PMP address + PMP registers selection
                send_buf[4] = (byte)(startAddress & 0x00FF); // start address (low)
               
                uint nSendLength;
                for (int i = 0; i < bytesToWrite; i++)
                    send_buf[5+i] = Data[i];

                // Five header bytes plus data; with the checksum the packet is 6 + bytesToWrite
                // bytes, at most 36.
                nSendLength = (uint)(0x5+bytesToWrite);
                QP_ERROR err = SendUSBCommand(nSendLength,ref nRecvLength);
               
                return err;
            }
            catch
            {
                throw;
            }
        }
    }
}
