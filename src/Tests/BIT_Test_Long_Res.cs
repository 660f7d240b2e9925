/*
 * Runs a built-in test (BIT) on the unit and shows one pass/fail row per reported item, grouped
 * under SCREEN, CONN and MAIN headings. The constructor builds the rows. It also fills
 * m_arBitDict, which maps each BIT_FIELDS bit position to the index of its row. When the test
 * thread runs, GetBIT sends COM_GET_BIT, builds a 64-bit word from the first eight reply bytes and
 * passes it to CheckBIT_Status. That method walks the enabled bits of m_nBIT_Mask from bit 0
 * upward, one bit per row. It turns each one-bit mask into a position with
 * BitMaskToPositionWithLookupTable and marks the mapped row Pass or Fail.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using BcomProtocol;

namespace ATP.Tests
{
    public partial class BIT_Test_Long_Res : ParameterizedListTestForm
    {
        /// <summary>
        /// Polarity constant: true states that a 1 bit in the BIT result reports a pass.
        /// </summary>
        public const bool BIT_RESULT_1_IS_PASS = true;

        /// <summary>
        /// Number of reply bytes read into the result; eight bytes fill the 64-bit word, one bit
        /// per BIT_FIELDS member.
        /// </summary>
        public const int BIT_RES_LEN = 8;

        /// <summary>
        /// Selects byte order in GetBIT: false puts message byte 0 in the lowest eight bits, true
        /// puts it in the highest eight.
        /// </summary>
        public const bool SWAP_REQUIRED = false;

        /// <summary>
        /// Polarity that CheckBIT_Status actually reads: when true a set bit means Pass, when false
        /// a cleared bit means Pass.
        /// </summary>
        private bool m_bOne_IS_PASS = true;

        /// <summary>
        /// Bits that have a row on the form; CheckBIT_Status passes over every bit cleared here.
        /// Its number of set bits must cover the number of rows, and each set bit's position must
        /// be a key in m_arBitDict, or the lookup throws. The constructor replaces it when the I7
        /// rows are added.
        /// </summary>
        private readonly UInt64 m_nBIT_Mask = 0x7F0F3F03FBFFFFF6;

        /// <summary>
        /// Maps a bit position, given as a BIT_FIELDS value, to the index of its row in
        /// m_arParameters. The constructor adds each entry just before adding the row it points to.
        /// </summary>
        private Dictionary<BIT_FIELDS, int> m_arBitDict = new Dictionary<BIT_FIELDS, int>();

        /// <summary>
        /// For an index from 1 to 15, gives one plus the index of its highest set bit (1→1, 2→2,
        /// 4→3, 8→4). For a one-bit mask, BitMaskToPositionWithLookupTable reads only entries 1, 2,
        /// 4 and 8.
        /// </summary>
        private readonly int[] positions = {
            0, 1, 2, 2, 3, 3, 3, 3,
            4, 4, 4, 4, 4, 4, 4, 4
        };

        /// <summary>
        /// Names the 64 result bits. Each member's value, 0 to 63 in declaration order, is its bit
        /// position in the assembled result, and the blank-line groups of eight match bytes 0 to 7
        /// when no swap is applied. The spare members hold their positions, so inserting or
        /// removing a member shifts every bit after it.
        /// </summary>
        private enum BIT_FIELDS {

            _cpu_Startup_Mode,

            _Touch_init_OK,
            _IO_EXP_i2c_OK,
            _Wd,
            _LP_FPGA_Loaded,
            _GX_FPGA_Loaded,
            _Cpu_C_SoftBank_SPI_SerFlash,
            _Cpu_C_LifeTime_SPI_SerFlash,
            _LedDrvOk1,

            _LedDrvOk2,
            _Phy_Exist,
            _ADC_Main_U133_i2c_OK,
            _ADC_Main_U86_i2c_OK,
            _ADC_Conn_U3_i2c_OK,
            _ADC_Conn_U6_i2c_OK,
            _ADC_Conn_U10_i2c_OK,
            _SDI_MATRIX_i2c_OK,

            _Temprature_i2c_OK,
            _Cpu_C_DSP400_E_SPI_OK,
            _SDI_1_Equalizer_i2c_OK,
            _SDI_2_Equalizer_i2c_OK,
            _SDI_3_Equalizer_i2c_OK,
            _SDI_4_Equalizer_i2c_OK,
            _SDI_Cable_Driver_i2c_OK,
            _Cpu_A_DSP400_A_SPI_OK,

            _Cpu_A_DSP400_B_SPI_OK,
            _Cpu_B_DSP400_C_SPI_OK,
            _Cpu_B_DSP400_D_SPI_OK,
            _Cpu_A_EVIP_1_i2c_OK,
            _Cpu_A_EVIP_2_i2c_OK,
            _Cpu_A_BmpDB_SPI_SerFlash,
            _Cpu_A_DB_Exist,
            C_to_A_com_ok,

            C_to_B_com_ok,
            C_to_IMX_com_ok,
            C_to_D_com_ok,
            C_to_I7_com_ok,
            Spare_S5_1,
            Spare_S5_2,
            Spare_S5_3,
            MAIN_EXT_ADC_U133_0v9,

            MAIN_EXT_ADC_U133_0v95,
            MAIN_EXT_ADC_U133_1v8_GX,
            MAIN_EXT_ADC_U133_1v8_VCC,
            MAIN_EXT_ADC_U86_5v,
            MAIN_EXT_ADC_U86_3v3_IMX8,
            Spare_S6_1,
            Spare_S6_2,
            CONN_EXT_ADC_U3_5v_ADC_R,

            CONN_EXT_ADC_U6_3v3,
            CONN_EXT_ADC_U6_2v5,
            CONN_EXT_ADC_U10_28v,
            CONN_EXT_ADC_U10_R_SENSE,
            Spare_S7_1,
            Spare_S7_2,
            Spare_S7_3,
            CPUC_ADC_2v5_VCCA_LP_meas,

            CPUC_ADC_1v2_2_meas,
            CPUC_ADC_1v8_meas,
            CPUC_ADC_2v5_meas,
            CPUC_ADC_1v2_1_meas,
            CPUC_ADC_3v3_PS_CNTR_meas,
            CPUB_ADC_1v0,
            Spare_S8_1
        };

        /// <summary>
        /// Builds the rows and the bit-to-row map; with_I7_ATP adds the Cpu_B_DSP400_C and C_to_D
        /// rows and switches m_nBIT_Mask to its I7 value. The order of rows here sets only the
        /// display order, since CheckBIT_Status finds each row through m_arBitDict.
        /// </summary>
        public BIT_Test_Long_Res(bool with_I7_ATP)
        {
            InitializeComponent();

            SetTestName("BIT Test");
            TestNote = "שים לב: לפני תחילת הבדיקה יש לכבות את היחידה, להמתין מספר שניות, להדליקה מחדש ולהמתין מספר שניות לסיום העלייה של היחידה!";
            m_strTestText = "1.  לחץ על לחצן \"GET BIT\" בתוכנת ה - ATP." + Environment.NewLine +
                            "2.  וודא שהבדיקה עברה בהצלחה ושליד כל פרמטר מופיעה המילה תקין.";

            // A title is tied to the index of the row it precedes, read as m_arParameters.Count
            // before that row is added. The label font is rebuilt from the current label font with
            // bold and underline.
            m_arTitleParameters.Add(new TitleParameterStruct("SCREEN", m_arParameters.Count));
            m_arTitleParameters[m_arTitleParameters.Count - 1].LabelColor = Color.DarkBlue;
            m_arTitleParameters[m_arTitleParameters.Count - 1].LabelFont = new Font(m_arTitleParameters[m_arTitleParameters.Count - 1].LabelFont,
                FontStyle.Bold | FontStyle.Underline);

            // Each pair records m_arParameters.Count before the Add call, which is the index the
            // new row will get. Reversing the two calls would map every bit to the following row.
            m_arBitDict.Add(BIT_FIELDS._Touch_init_OK, m_arParameters.Count);
            m_arParameters.Add(new ParameterStruct("U7 Touch init OK"));
            m_arBitDict.Add(BIT_FIELDS._LedDrvOk1, m_arParameters.Count);
            m_arParameters.Add(new ParameterStruct("LedDrvOk1"));
            m_arBitDict.Add(BIT_FIELDS._LedDrvOk2, m_arParameters.Count);
            m_arParameters.Add(new ParameterStruct("LedDrvOk2"));

            m_arTitleParameters.Add(new TitleParameterStruct("CONN", m_arParameters.Count));
            m_arTitleParameters[m_arTitleParameters.Count - 1].LabelColor = Color.DarkGreen;
            m_arTitleParameters[m_arTitleParameters.Count - 1].LabelFont = new Font(m_arTitleParameters[m_arTitleParameters.Count - 1].LabelFont,
                FontStyle.Bold | FontStyle.Underline);

            m_arBitDict.Add(BIT_FIELDS._ADC_Conn_U3_i2c_OK, m_arParameters.Count);
            m_arParameters.Add(new ParameterStruct("ADC_Conn_U3_i2c_OK"));
            m_arBitDict.Add(BIT_FIELDS._ADC_Conn_U6_i2c_OK, m_arParameters.Count);
            m_arParameters.Add(new ParameterStruct("ADC_Conn_U6_i2c_OK"));
            m_arBitDict.Add(BIT_FIELDS._ADC_Conn_U10_i2c_OK, m_arParameters.Count);
            m_arParameters.Add(new ParameterStruct("ADC_Conn_U10_i2c_OK"));
            m_arBitDict.Add(BIT_FIELDS._SDI_1_Equalizer_i2c_OK, m_arParameters.Count);
            m_arParameters.Add(new ParameterStruct("U13 SDI_1_Equalizer_i2c_OK"));
            m_arBitDict.Add(BIT_FIELDS._SDI_2_Equalizer_i2c_OK, m_arParameters.Count);
            m_arParameters.Add(new ParameterStruct("U23 SDI_2_Equalizer_i2c_OK"));
            m_arBitDict.Add(BIT_FIELDS._SDI_3_Equalizer_i2c_OK, m_arParameters.Count);
            m_arParameters.Add(new ParameterStruct("U19 SDI_3_Equalizer_i2c_OK"));
            m_arBitDict.Add(BIT_FIELDS._SDI_4_Equalizer_i2c_OK, m_arParameters.Count);
            m_arParameters.Add(new ParameterStruct("U11 SDI_4_Equalizer_i2c_OK"));
            m_arBitDict.Add(BIT_FIELDS._SDI_Cable_Driver_i2c_OK, m_arParameters.Count);
            m_arParameters.Add(new ParameterStruct("U15 SDI_Cable_Driver_i2c_OK"));
            m_arBitDict.Add(BIT_FIELDS.CONN_EXT_ADC_U3_5v_ADC_R, m_arParameters.Count);
            m_arParameters.Add(new ParameterStruct("CONN_EXT_ADC_U3_5v_ADC_R"));
            m_arBitDict.Add(BIT_FIELDS.CONN_EXT_ADC_U6_3v3, m_arParameters.Count);
            m_arParameters.Add(new ParameterStruct("CONN_EXT_ADC_U6_3v3"));
            m_arBitDict.Add(BIT_FIELDS.CONN_EXT_ADC_U6_2v5, m_arParameters.Count);
            m_arParameters.Add(new ParameterStruct("CONN_EXT_ADC_U6_2v5"));
            m_arBitDict.Add(BIT_FIELDS.CONN_EXT_ADC_U10_28v, m_arParameters.Count);
            m_arParameters.Add(new ParameterStruct("CONN_EXT_ADC_U10_28v"));

            m_arTitleParameters.Add(new TitleParameterStruct("MAIN", m_arParameters.Count));
            m_arTitleParameters[m_arTitleParameters.Count - 1].LabelColor = Color.Magenta;
            m_arTitleParameters[m_arTitleParameters.Count - 1].LabelFont = new Font(m_arTitleParameters[m_arTitleParameters.Count - 1].LabelFont,
                FontStyle.Bold | FontStyle.Underline);

            m_arBitDict.Add(BIT_FIELDS._IO_EXP_i2c_OK, m_arParameters.Count);
            m_arParameters.Add(new ParameterStruct("IO EXP i2c OK"));
            m_arBitDict.Add(BIT_FIELDS._LP_FPGA_Loaded, m_arParameters.Count);
            m_arParameters.Add(new ParameterStruct("LP FPGA Loaded"));
            m_arBitDict.Add(BIT_FIELDS._GX_FPGA_Loaded, m_arParameters.Count);
            m_arParameters.Add(new ParameterStruct("GX FPGA Loaded"));
            m_arBitDict.Add(BIT_FIELDS._Cpu_C_SoftBank_SPI_SerFlash, m_arParameters.Count);
            m_arParameters.Add(new ParameterStruct("U44 Cpu_C_SoftBank_SPI_SerFlash"));
            m_arBitDict.Add(BIT_FIELDS._Cpu_C_LifeTime_SPI_SerFlash, m_arParameters.Count);
            m_arParameters.Add(new ParameterStruct("U56 Cpu_C_LifeTime_SPI_SerFlash"));
            m_arBitDict.Add(BIT_FIELDS._Phy_Exist, m_arParameters.Count);
            m_arParameters.Add(new ParameterStruct("U87 Phy_Exist"));
            m_arBitDict.Add(BIT_FIELDS._ADC_Main_U133_i2c_OK, m_arParameters.Count);
            m_arParameters.Add(new ParameterStruct("ADC_Main_U133_i2c_OK"));
            m_arBitDict.Add(BIT_FIELDS._ADC_Main_U86_i2c_OK, m_arParameters.Count);
            m_arParameters.Add(new ParameterStruct("ADC_Main_U86_i2c_OK"));
            m_arBitDict.Add(BIT_FIELDS._SDI_MATRIX_i2c_OK, m_arParameters.Count);
            m_arParameters.Add(new ParameterStruct("U120 SDI_MATRIX_i2c_OK"));
            m_arBitDict.Add(BIT_FIELDS._Temprature_i2c_OK, m_arParameters.Count);
            m_arParameters.Add(new ParameterStruct("Temprature_i2c_OK"));
            m_arBitDict.Add(BIT_FIELDS._Cpu_C_DSP400_E_SPI_OK, m_arParameters.Count);
            m_arParameters.Add(new ParameterStruct("U91 Cpu_C_DSP400_E_SPI_OK"));
            m_arBitDict.Add(BIT_FIELDS._Cpu_A_DSP400_A_SPI_OK, m_arParameters.Count);
            m_arParameters.Add(new ParameterStruct("U92 Cpu_A_DSP400_A_SPI_OK"));
            m_arBitDict.Add(BIT_FIELDS._Cpu_A_DSP400_B_SPI_OK, m_arParameters.Count);
            m_arParameters.Add(new ParameterStruct("U93 Cpu_A_DSP400_B_SPI_OK"));

            // BIT test for I7 AMP or without I7 AMP
            if (with_I7_ATP)
            {
                m_arBitDict.Add(BIT_FIELDS._Cpu_B_DSP400_C_SPI_OK, m_arParameters.Count);
                m_arParameters.Add(new ParameterStruct("Cpu_B_DSP400_C_SPI_OK"));
            }

            m_arBitDict.Add(BIT_FIELDS._Cpu_B_DSP400_D_SPI_OK, m_arParameters.Count);
            m_arParameters.Add(new ParameterStruct("U116 Cpu_B_DSP400_D_SPI_OK"));
            m_arBitDict.Add(BIT_FIELDS._Cpu_A_EVIP_1_i2c_OK, m_arParameters.Count);
            m_arParameters.Add(new ParameterStruct("U69 Cpu_A_EVIP_1_i2c_OK"));
            m_arBitDict.Add(BIT_FIELDS._Cpu_A_EVIP_2_i2c_OK, m_arParameters.Count);
            m_arParameters.Add(new ParameterStruct("U70 Cpu_A_EVIP_2_i2c_OK"));
            m_arBitDict.Add(BIT_FIELDS._Cpu_A_BmpDB_SPI_SerFlash, m_arParameters.Count);
            m_arParameters.Add(new ParameterStruct("U43 Cpu_A_BmpDB_SPI_SerFlash"));
            m_arBitDict.Add(BIT_FIELDS._Cpu_A_DB_Exist, m_arParameters.Count);
            m_arParameters.Add(new ParameterStruct("Cpu_A_DB_Exist"));
            m_arBitDict.Add(BIT_FIELDS.C_to_A_com_ok, m_arParameters.Count);
            m_arParameters.Add(new ParameterStruct("C_to_A_com_ok"));
            m_arBitDict.Add(BIT_FIELDS.C_to_B_com_ok, m_arParameters.Count);
            m_arParameters.Add(new ParameterStruct("C_to_B_com_ok"));

            if (with_I7_ATP)
            {
                m_arBitDict.Add(BIT_FIELDS.C_to_D_com_ok, m_arParameters.Count);
                m_arParameters.Add(new ParameterStruct("C_to_D_com_ok"));
            }

            m_arBitDict.Add(BIT_FIELDS.MAIN_EXT_ADC_U133_0v9, m_arParameters.Count);
            m_arParameters.Add(new ParameterStruct("MAIN_EXT_ADC_U133_0v9"));
            m_arBitDict.Add(BIT_FIELDS.MAIN_EXT_ADC_U133_0v95, m_arParameters.Count);
            m_arParameters.Add(new ParameterStruct("MAIN_EXT_ADC_U133_0v95"));
            m_arBitDict.Add(BIT_FIELDS.MAIN_EXT_ADC_U133_1v8_GX, m_arParameters.Count);
            m_arParameters.Add(new ParameterStruct("MAIN_EXT_ADC_U133_1v8_GX"));
            m_arBitDict.Add(BIT_FIELDS.MAIN_EXT_ADC_U133_1v8_VCC, m_arParameters.Count);
            m_arParameters.Add(new ParameterStruct("MAIN_EXT_ADC_U133_1v8_VCC"));
            m_arBitDict.Add(BIT_FIELDS.MAIN_EXT_ADC_U86_5v, m_arParameters.Count);
            m_arParameters.Add(new ParameterStruct("MAIN_EXT_ADC_U86_5v"));
            m_arBitDict.Add(BIT_FIELDS.MAIN_EXT_ADC_U86_3v3_IMX8, m_arParameters.Count);
            m_arParameters.Add(new ParameterStruct("MAIN_EXT_ADC_U86_3v3_IMX8"));
            m_arBitDict.Add(BIT_FIELDS.CPUC_ADC_2v5_VCCA_LP_meas, m_arParameters.Count);
            m_arParameters.Add(new ParameterStruct("CPUC_ADC_2v5_VCCA_LP_meas"));
            m_arBitDict.Add(BIT_FIELDS.CPUC_ADC_1v2_2_meas, m_arParameters.Count);
            m_arParameters.Add(new ParameterStruct("CPUC_ADC_1v2_2_meas"));
            m_arBitDict.Add(BIT_FIELDS.CPUC_ADC_1v8_meas, m_arParameters.Count);
            m_arParameters.Add(new ParameterStruct("CPUC_ADC_1v8_meas"));
            m_arBitDict.Add(BIT_FIELDS.CPUC_ADC_2v5_meas, m_arParameters.Count);
            m_arParameters.Add(new ParameterStruct("CPUC_ADC_2v5_meas"));
            m_arBitDict.Add(BIT_FIELDS.CPUC_ADC_1v2_1_meas, m_arParameters.Count);
            m_arParameters.Add(new ParameterStruct("CPUC_ADC_1v2_1_meas"));
            m_arBitDict.Add(BIT_FIELDS.CPUC_ADC_3v3_PS_CNTR_meas, m_arParameters.Count);
            m_arParameters.Add(new ParameterStruct("CPUC_ADC_3v3_PS_CNTR_meas"));
            m_arBitDict.Add(BIT_FIELDS.CPUB_ADC_1v0, m_arParameters.Count);
            m_arParameters.Add(new ParameterStruct("CPUB_ADC_1v0"));

            // Must stay in step with the two I7-only rows: the loop in CheckBIT_Status uses one
            // enabled mask bit per row, so the number of set bits must grow by the same count as
            // the rows.
            if (with_I7_ATP) m_nBIT_Mask = 0x7F0F3F0BFFFFFFF6;

            m_nSplitListAtIndex = 26;
            m_strStartButtonText = "Get BIT";
        }

        /// <summary>
        /// Shrinks the instruction panel before the base setup runs, then lifts panel1's size cap
        /// and widens it by 70 pixels.
        /// </summary>
        public override void InitializeTest()
        {
            panelTestText.Height = 50;
            base.InitializeTest();
            panel1.MaximumSize = new Size(1000, 1000);
            panel1.Width += 70;
        }

        /// <summary>
        /// Body of the test thread; any exception from GetBIT is rethrown unchanged to the caller.
        /// </summary>
        protected override void Thread_Function()
        {
            try
            {
                GetBIT();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Fetches one BIT report and updates the rows. m_bThreadRun is checked both before sending
        /// and after the reply arrives. If it is false, the method returns without touching any
        /// status, so a stop during the exchange discards the reply.
        /// </summary>
        private void GetBIT()
        {
            try
            {
                if (m_bThreadRun == false) return;
                UpdateTesting(0);

                SerialCommunication.ComError comError;
                Byte[] BIT_message = this.SendBcomMessage(COM_GET_BIT, true, out comError);
                if (m_bThreadRun == false) return;
                if (comError != SerialCommunication.ComError.NoError)
                    throw new Exception("Communication error: " + comError.ToString());

                // Bcom.GetMessage_Byte reduces the reply to the byte array used below. Only its
                // length is checked, so a reply shorter than eight bytes is rejected and bytes
                // after the eighth are ignored.
                BIT_message = Bcom.GetMessage_Byte(BIT_message);
                if (BIT_message.Length < BIT_RES_LEN) throw new Exception("Communication error: Message corrupted");

                UInt64 BIT_Result = 0;
                int index;
                bool bSwapReq = SWAP_REQUIRED;

                // Big-endian assembly: byte 0 goes to bits 56 to 63, so bytes 01 00 00 00 00 00 00
                // 00 give 0x0100000000000000.
                if (bSwapReq)
                {
                    for (index = 0; index < BIT_RES_LEN; index++)
                        BIT_Result |= ((UInt64)BIT_message[index]) << ((7 - index) * 8);
                }
                else
                {
                    // Little-endian assembly: byte i is shifted left by 8*i. For example, bytes 06
                    // 00 00 00 00 00 00 80 give 0x8000000000000006, which sets bits 1, 2 and 63.
                    for (index = 0; index < BIT_RES_LEN; index++)
                        BIT_Result |= ((UInt64)BIT_message[index]) << (index * 8);
                }

                // Every row status is set here before UpdateTestStatus is called.
                CheckBIT_Status(BIT_Result);

                UpdateTestStatus();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the index of a one-bit mask, or -1 for zero. It narrows the search by testing
        /// whether the low 32, 16, 8 and 4 bits are empty, adding to the position and shifting each
        /// time, then finishes with the table. Example: for 1&lt;&lt;37 the low 32 bits are empty
        /// (position 32, value 32). The low 16 and 8 bits are not empty. The low nibble is empty
        /// (position 36, value 2). positions[2] is 2, so the result is 36 + 2 - 1 = 37.
        /// </summary>
        public int BitMaskToPositionWithLookupTable(ulong bitMask)
        {
            if (bitMask == 0)
            {
                return -1; // No set bits
            }

            int position = 0;

            if ((bitMask & 0xFFFFFFFF) == 0)
            {
                position += 32;
                bitMask >>= 32;
            }
            if ((bitMask & 0xFFFF) == 0)
            {
                position += 16;
                bitMask >>= 16;
            }
            if ((bitMask & 0xFF) == 0)
            {
                position += 8;
                bitMask >>= 8;
            }
            if ((bitMask & 0xF) == 0)
            {
                position += 4;
                bitMask >>= 4;
            }

            // After the shifts the lowest set bit lies in bits 0 to 3; subtracting one turns the
            // table's one-based answer into a zero-based position.
            return position + positions[bitMask & 0xFF] - 1;
        }

        /// <summary>
        /// Sets each row's status from the assembled result. The loop runs once per row, and nMask
        /// moves up one enabled bit per pass. Which row each bit updates is decided by m_arBitDict,
        /// not by the loop counter.
        /// </summary>
        private void CheckBIT_Status(UInt64 bit)
        {
            try
            {
                int i;
                // Starts at bit 0 and carries over between passes, so each pass resumes above the
                // last bit handled.
                UInt64 nMask = 0x01;

                bool bOk;
                int pos;
                int param_pos = 0;
                for (i = 0; i < m_arParameters.Count; i++)
                {
                    while ((m_nBIT_Mask & nMask) == 0) // skip on no parameters (spare)
                        nMask <<= 1;

                    // Example with m_bOne_IS_PASS true: nMask 0x2 and result 0x8000000000000006
                    // give Pass; with it false the same pair gives Fail.
                    if (m_bOne_IS_PASS)
                    {
                        if ((nMask & bit) != 0) bOk = true;
                        else bOk = false;
                    }
                    else
                    {
                        if ((nMask & bit) == 0) bOk = true;
                        else bOk = false;
                    }

                    // nMask has a single set bit here, so the returned position is that bit's
                    // index and equals the matching BIT_FIELDS value.
                    pos = BitMaskToPositionWithLookupTable(nMask);
                    if (pos == -1) throw new Exception("There are no set bits in BIT test's mask!");

                    // Enum.IsDefined guards the cast. The dictionary lookup then throws
                    // KeyNotFoundException if an enabled bit has no row added in the constructor.
                    if (Enum.IsDefined(typeof(BIT_FIELDS), pos))
                    {
                        param_pos = m_arBitDict[(BIT_FIELDS)pos];

                        if (bOk)
                        {
                            m_arParameters[param_pos].paramStatus = TestStatus.Pass;
                            UpdateValues(param_pos);
                        }
                        else
                        {
                            m_arParameters[param_pos].paramStatus = TestStatus.Fail;
                            UpdateValues(param_pos);
                        }
                    }

                    // Moves past the bit just handled so the next pass takes the next enabled bit.
                    nMask <<= 1;
                }

            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
