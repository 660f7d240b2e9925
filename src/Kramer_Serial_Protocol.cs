/*
 * Builds command frames for the pattern generator and checks and unpacks its replies. Each command
 * method hands its code and data bytes to Build_Frame, which adds the header, length byte and
 * checksum; the caller sends the bytes itself. A reply goes first through Check_Response, and only
 * after it returns NoError should Get_Data cut out its data, which Monitor_Status_1 or EDID_Data
 * can then parse. The class keeps no state, so its static methods can be called in any order.
 */
using System ;
using System.Text ;

namespace Kramer_Controler
{
    //  ------------------------------------------------------------------
    //  Kramer 840Hxl DVI Pattern Generator - serial protocol (9600 8N1).
    //  Frame (both ways): [0xAA] [0x55] [Code] [Length] [Data ...] [CS]
    //  CS makes the sum of all the frame's bytes zero (mod 256).
    //  'Set' commands are answered by ACK (0xE6) or NAK (0xE7), no data.
    //  'Get' commands are answered with their own code and the data.
    //  ------------------------------------------------------------------
    //
    public class Kramer_Serial_Protocol
    {
        // Consts:
        // -------
        private const byte HEADER_1 = 0xAA ;
        private const byte HEADER_2 = 0x55 ;
        private const int  FRAME_OVERHEAD = 5 ;             // Header (2), Code, Length, CS
        /// <summary>
        /// Data starts after the two header bytes, the code byte and the length byte.
        /// </summary>
        private const int  DATA_INDEX     = 4 ;

        private const byte CODE_GET_VERSION          = 0x00 ;
        private const byte CODE_SET_RESOLUTION       = 0xE1 ;
        private const byte CODE_SET_PATTERN          = 0xE2 ;
        private const byte CODE_NAK                  = 0xE7 ;
        private const byte CODE_GET_MONITOR_STATUS_1 = 0xE8 ;
        private const byte CODE_GET_MONITOR_EDID     = 0xFD ;       // Answered by 64 frames, 8 EDID bytes each

        /// <summary>
        /// Each value is cast to a byte and sent as the only data byte of its Set command.
        /// </summary>
        public enum Output_Resolutions : byte
        {
            WUXGA_1920x1200_60Hz = 13
        }

        public enum Output_Patterns : byte
        {
            Pattern_10 = 10,
            Pattern_12 = 12,
            Pattern_13 = 13,
            Pattern_22 = 22
        }

        //  ------------------------------------------------------------
        //  Monitor Status #1 (8 bytes):
        //  [Load Status] [Resolution] [Pattern] [5 bytes reserved]
        //  ------------------------------------------------------------
        //
        public class Monitor_Status_1
        {
            public byte Load_Status ;           // 1 = Monitor loaded (Hot Plug detected)
            private byte m_nResolution ;
            private byte m_nPattern ;

            public Monitor_Status_1 () { }

            /// <summary>
            /// Reads only the first three bytes and ignores the rest; an array shorter than three
            /// throws IndexOutOfRangeException.
            /// </summary>
            public void FromBytesArray (byte[] data)
            {
                Load_Status   = data [0] ;
                m_nResolution = data [1] ;
                m_nPattern    = data [2] ;
            }

            public string MessageToString ()
            {
                return "Kramer Monitor Status: Load = " + (Load_Status == 1 ? "Loaded" : "Not Loaded") +
                       ", Resolution #" + m_nResolution.ToString () + ", Pattern #" + m_nPattern.ToString () + Environment.NewLine ;
            }
        }

        //  ------------------------------------------------------------
        //  EDID group (18 ASCII hex characters):
        //  [Group number: 2 chars] [8 EDID bytes: 16 chars]
        //  ------------------------------------------------------------
        //
        public class EDID_Data
        {
            public int    Group_Num ;
            public byte[] EDID_Raw_Data = new byte [8] ;

            public EDID_Data () { }

            /// <summary>
            /// The payload is ASCII text with two hex digits per byte: characters 0-1 give
            /// Group_Num ("1F" gives 31) and byte i comes from characters 2+2i, so byte 7 reads
            /// characters 16-17 and the text needs at least 18 characters. A non-hex pair makes
            /// Convert throw FormatException, and shorter text makes Substring throw.
            /// </summary>
            public void FromBytesArray (byte[] data)
            {
                string hex = Encoding.ASCII.GetString (data) ;

                Group_Num = Convert.ToInt32 (hex.Substring (0, 2), 16) ;
                for (int i = 0; i < EDID_Raw_Data.Length; i++)
                    EDID_Raw_Data [i] = Convert.ToByte (hex.Substring (2 + 2 * i, 2), 16) ;
            }
        }


        // Commands:
        // ---------
        //
        public static byte[] Get_Version ()
        {
            // With no data the frame is AA 55 00 00 01: the two header bytes add up to 0xFF, so
            // the checksum 0x01 brings the total to 0x100, which is 0 mod 256.
            return Build_Frame (CODE_GET_VERSION, new byte [0]) ;
        }

        public static byte[] Set_Output_Resolution (Output_Resolutions resolution)
        {
            return Build_Frame (CODE_SET_RESOLUTION, new byte[] { (byte) resolution }) ;
        }

        public static byte[] Set_Pattern (Output_Patterns pattern)
        {
            return Build_Frame (CODE_SET_PATTERN, new byte[] { (byte) pattern }) ;
        }

        public static byte[] Get_Monitor_Status_1 ()
        {
            return Build_Frame (CODE_GET_MONITOR_STATUS_1, new byte [0]) ;
        }

        public static byte[] Get_Monitor_EDID ()
        {
            return Build_Frame (CODE_GET_MONITOR_EDID, new byte [0]) ;
        }


        // Responses:
        // ----------
        //
        public static SerialCommunication.ComError Check_Response (byte[] frame, byte code, bool ackOnly)
        {
            // The length test runs before frame[3] is read. The frame must be exactly its length
            // byte plus five bytes long, so one data byte means six bytes in all; any extra or
            // missing byte gives MessageCorrupted.
            if (frame == null || frame.Length < FRAME_OVERHEAD || frame [0] != HEADER_1 || frame [1] != HEADER_2 || frame.Length != frame [3] + FRAME_OVERHEAD)
                return SerialCommunication.ComError.MessageCorrupted ;

            // Byte addition wraps at 256 in the default unchecked context, so a frame whose
            // checksum follows Build_Frame's rule adds up to 0.
            byte sum = 0 ;
            for (int i = 0; i < frame.Length; i++)
                sum += frame [i] ;
            if (sum != 0)
                return SerialCommunication.ComError.CheckSumError ;

            // A NAK is reported before the code is compared, because it carries its own code and
            // not the one that was sent.
            if (frame [2] == CODE_NAK)
                return SerialCommunication.ComError.NackRecieved ;

            // With ackOnly the reply must also carry no data; in every case its code must equal
            // the one the caller passes.
            if (frame [2] != code || (ackOnly && frame [3] != 0))
                return SerialCommunication.ComError.MessageCorrupted ;

            return SerialCommunication.ComError.NoError ;
        }

        /// <summary>
        /// Trusts the length byte, so call it only on a frame that Check_Response accepted; on a
        /// shorter frame Array.Copy throws.
        /// </summary>
        public static byte[] Get_Data (byte[] frame)
        {
            byte[] data = new byte [frame [3]] ;
            Array.Copy (frame, DATA_INDEX, data, 0, data.Length) ;
            return data ;
        }

        private static byte[] Build_Frame (byte code, byte[] data)
        {
            byte[] frame = new byte [data.Length + FRAME_OVERHEAD] ;
            byte   sum   = 0 ;

            frame [0] = HEADER_1 ;
            frame [1] = HEADER_2 ;
            frame [2] = code ;
            // The data length has to fit in this one byte, so it must be 0-255.
            frame [3] = (byte) data.Length ;
            data.CopyTo (frame, DATA_INDEX) ;

            for (int i = 0; i < frame.Length - 1; i++)
                sum += frame [i] ;
            // The checksum is the two's complement of the sum of the other bytes. For
            // Set_Pattern(Pattern_10), AA 55 E2 01 0A adds up to 0xEC mod 256, so the last byte is
            // 0x14 and the total becomes 0x100.
            frame [frame.Length - 1] = (byte) (-sum) ;

            return frame ;
        }
    }
}
