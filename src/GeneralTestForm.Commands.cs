namespace ATP
{
	// BCOM command payloads (opcode 0x11 = diagnostic command, then the sub command and its arguments)
	public partial class GeneralTestForm
	{
		#region General
		public static readonly byte[] COM_ATP_ON = { 0x11, 0x01, 0x01 };
		public static readonly byte[] COM_RESET = { 0x11, 0x02 };
		public static readonly byte[] COM_GET_BIT = { 0x11, 0x03 };
		public static readonly byte[] COM_GET_UNIT_SERIAL_NUMBER = { 0x11, 0x04 };
		public static readonly byte[] COM_SET_TO_UNBURNED_MODE = { 0x11, 0x05 };
		public static readonly byte[] COM_RTC_FORMAT = { 0x11, 0x06 };
		public static readonly byte[] COM_GET_VERSION = { 0x11, 0x41, 0x00 };     // byte 2: the version's index
		public static readonly byte[] COM_GET_SLAVE_ATP_VER = { 0x11, 0x07, 0x00 };
		public static readonly byte[] COM_GET_SLAVE_CF_VER = { 0x11, 0x07, 0x01 };
		public static readonly byte[] COM_GET_ETHERNET_DETAILS = { 0x11, 0x08 };
		public static readonly byte[] COM_GET_DISCRETE_IN_RD_CS3 = { 0x11, 0x09 };
		public static readonly byte[] COM_12V_LOAD_HIGH_12V = { 0x11, 0x0A, 0x01 };
		public static readonly byte[] COM_12V_LOAD_LOW_7_5_VOLT = { 0x11, 0x0A, 0x00 };
		#endregion

		#region CAN bus
		public static readonly byte[] COM_STOP_CAN_ECHO = { 0x11, 0x0B, 0x00 };
		public static readonly byte[] COM_START_CAN_ECHO = { 0x11, 0x0B, 0x01 };
		public static readonly byte[] COM_CAN_A_TEST = { 0x11, 0x0C, 0x00 };
		public static readonly byte[] COM_CAN_B_TEST = { 0x11, 0x0C, 0x01 };
		#endregion

		#region Serial lines, USB and keyboard
		public static readonly byte[] COM_RS422_TEST = { 0x11, 0x0D, 0x01 };
		public static readonly byte[] COM_UART_422_1__TST_FPGA_IP1_TO_422_A = { 0x11, 0x0E, 0x01, 0x01 };
		public static readonly byte[] COM_UART_422_1__TST_FPGA_IP2_TO_422_A = { 0x11, 0x0E, 0x01, 0x02 };
		public static readonly byte[] COM_UART_422_1__TST_FPGA_IP3_TO_422_A = { 0x11, 0x0E, 0x01, 0x03 };
		public static readonly byte[] COM_UART_422_1__TST_407_UART5_TO_422_A = { 0x11, 0x0E, 0x01, 0x04 };
		public static readonly byte[] COM_UART_422_2__TST_407_UART5_TO_422_B = { 0x11, 0x0E, 0x02, 0x04 };
		public static readonly byte[] COM_G3_USB_OPEN_COM = { 0x11, 0x0F, 0x01 };
		public static readonly byte[] COM_G3_USB_CLOSE_COM = { 0x11, 0x0F, 0x00 };
		public static readonly byte[] COM_TST_UART5_TO_I7 = { 0x11, 0x12 };
		public static readonly byte[] COM_SET_COM_MUX_TO_CPU_D = { 0x11, 0x13 };
		public static readonly byte[] COM_KEY_TO_USB_BY_SOP = { 0x11, 0x14, 0x00, 0x00, 0x00, 0x00 };
		public static readonly byte[] COM_GET_KEY = { 0x11, 0x15 };
		public static readonly byte[][] COM_SET_USB_TO_I7 = { new byte[] { 0x11, 0x17, 0x01, 0x00 }, new byte[] { 0x11, 0x17, 0x01, 0x01 } };
		public static readonly byte[][] COM_SET_USB_TO_IMX = { new byte[] { 0x11, 0x17, 0x02, 0x00 }, new byte[] { 0x11, 0x17, 0x02, 0x01 } };
		public static readonly byte[] COM_I7_POWER_OK = { 0x11, 0x18, 0x00 };
		public static readonly byte[] COM_I7_PUSH_POWER_BOTTOM = { 0x11, 0x18, 0x01 };
		public static readonly byte[] COM_I7_RELEASE_POWER_BOTTOM = { 0x11, 0x18, 0x02 };
		public static readonly byte[] COM_GET_TOUCH_DETAILS_BCOM = { 0x11, 0x19 };
		#endregion

		#region Ethernet
		public static readonly byte[] COM_ETN_GET_NIC_SPEED = { 0x11, 0x16, 0x02 };
		public static readonly byte[] COM_ETN_GET_RECEIVE_STATUS = { 0x11, 0x16, 0x06 };
		public static readonly byte[] COM_ETN_GET_SEND_STATUS = { 0x11, 0x16, 0x07 };
		public static readonly byte[] COM_ETN_CLOSE_SOCKET = { 0x11, 0x16, 0x08 };
		public static readonly byte[] COM_ETN_G3_OPEN_SOCKET = { 0x11, 0x1A, 0x01 };
		public static readonly byte[] COM_ETN_G3_RECEIVE_DATA = { 0x11, 0x1A, 0x02 };
		public static readonly byte[] COM_ETN_G3_RECEIVE_TRANSMIT_DATA = { 0x11, 0x1A, 0x03 };
		public static readonly byte[] COM_ETN_G3_GET_RECEIVE_STATUS = { 0x11, 0x1A, 0x04 };
		public static readonly byte[] COM_ETN_G3_CLOSE_SOCKET = { 0x11, 0x1A, 0x05 };
		#endregion

		#region Illumination
		public static readonly byte[] COM_ILLUM_ON = { 0x11, 0x20, 0x01 };
		public static readonly byte[] COM_ILLUM_OFF = { 0x11, 0x20, 0x00 };
		public static readonly byte[] COM_ILLUM_MAX = { 0x11, 0x20, 0x02 };
		public static readonly byte[] COM_ILLUM_PWR_GREEN_ON = { 0x11, 0x21, 0x01 };
		public static readonly byte[] COM_ILLUM_PWR_GREEN_OFF = { 0x11, 0x21, 0x00 };
		public static readonly byte[] COM_ILLUM_PWR_GREEN_MAX_ILLUMINATION = { 0x11, 0x21, 0x02 };
		public static readonly byte[] COM_ILLUM_PWR_RED_ON = { 0x11, 0x22, 0x01 };
		public static readonly byte[] COM_ILLUM_PWR_RED_OFF = { 0x11, 0x22, 0x00 };
		public static readonly byte[] COM_ILLUM_PWR_RED_MAX_ILLUMINATION = { 0x11, 0x22, 0x02 };
		public static readonly byte[] COM_MAX_BRIGHTNESS = { 0x11, 0x23 };
		#endregion

		#region Video and display
		public static readonly byte[] COM_SHOW_DSP_A = { 0x11, 0x30, 0x0A };
		public static readonly byte[] COM_SHOW_DSP_B = { 0x11, 0x30, 0x0B };
		public static readonly byte[] COM_SHOW_DSP_C__I7 = { 0x11, 0x30, 0x0C };
		public static readonly byte[] COM_SHOW_DSP_D__IMX = { 0x11, 0x30, 0x0D };
		public static readonly byte[] COM_DSP_A_BAR = { 0x11, 0x31, 0x0A };
		public static readonly byte[] COM_DSP_B_BAR = { 0x11, 0x31, 0x0B };
		public static readonly byte[] COM_DSP_D_BAR = { 0x11, 0x31, 0x0D };
		public static readonly byte[] COM_DSP_A_COLOR_BAR = { 0x11, 0x32, 0x0A };
		public static readonly byte[] COM_DSP_B_COLOR_BAR = { 0x11, 0x32, 0x0B };
		public static readonly byte[] COM_DSP_D_COLOR_BAR = { 0x11, 0x32, 0x0D };
		public static readonly byte[] COM_DSP_A_BAR_CLR_SCR = { 0x11, 0x33, 0x0A };
		public static readonly byte[] COM_DSP_C_BAR_CLR_SCR = { 0x11, 0x33, 0x0C };
		public static readonly byte[] COM_DSP_D_BAR_CLR_SCR = { 0x11, 0x33, 0x0D };
		public static readonly byte[] COM_DSP_A_OSD_CLR_SCR = { 0x11, 0x34, 0x0A };
		public static readonly byte[] COM_OSD_BAR_OFF = { 0x11, 0x34, 0x00 };
		public static readonly byte[] COM_DSP_A_NO_LAYER_REPEAT = { 0x11, 0x35, 0x0A };
		public static readonly byte[][] COM_DSP_A_BRIGHTNESS_UNIFORMITY = { new byte[] { 0x11, 0x36, 0x0A, 0x01 }, new byte[] { 0x11, 0x36, 0x0A, 0x02 } };
		public static readonly byte[] COM_DSP_A_SDI_IN1 = { 0x11, 0x38, 0x01 };
		public static readonly byte[] COM_DSP_A_SDI_IN2 = { 0x11, 0x38, 0x02 };
		public static readonly byte[] COM_DSP_A_SDI_IN3 = { 0x11, 0x38, 0x03 };
		public static readonly byte[] COM_DSP_A_SDI_IN4 = { 0x11, 0x38, 0x04 };
		public static readonly byte[] COM_DSP_A_PAL_IN1 = { 0x11, 0x39, 0x01 };
		public static readonly byte[] COM_DSP_A_PAL_IN2 = { 0x11, 0x39, 0x02 };
		public static readonly byte[] COM_DSP_A_PAL_IN3 = { 0x11, 0x39, 0x03 };
		public static readonly byte[] COM_DSP_A_PAL_IN4 = { 0x11, 0x39, 0x04 };
		public static readonly byte[] COM_IMX_GRADIENT_ON = { 0x11, 0x3A, 0x01 };
		public static readonly byte[] COM_IMX_GRADIENT_OFF = { 0x11, 0x3A, 0x00 };
		public static readonly byte[] COM_DVI_IN = { 0x11, 0x3B, 0x00 };
		public static readonly byte[] COM_DVI_IN_PC = { 0x11, 0x3B, 0x01 };
		public static readonly byte[] COM_REMOVE_LOGO = { 0x11, 0x3C };
		public static readonly byte[] COM_BAR_GEN_OFF = { 0x11, 0x3D };
		#endregion
	}
}
