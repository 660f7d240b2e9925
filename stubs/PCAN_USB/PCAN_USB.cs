// Stand-in for Peak-System's PCAN-USB adapter API (pcan_usb.dll wrapper class PCAN_USB, PCAN-Light:
// CAN_Init/Read/Write/ResetClient/Close), only the members CanBus_Test uses. There is no adapter here:
// the frames go over TCP to the UUT simulator's CAN side at 127.0.0.1:$UUT_CAN_PORT (default 7010),
// each one a 14-byte record [ID u32 LE][MSGTYPE u8][LEN u8][DATA 8 bytes], both ways.
using System;
using System.Net.Sockets;

public static class PCAN_USB
{
	public const uint PCAN_ERROR_OK = 0x00;
	public const uint PCAN_ERROR_QRCVEMPTY = 0x20;	// receive queue is empty
	private const uint PCAN_ERROR_REGTEST = 0x100;	// no hardware found (here: no simulator listening)
	public const byte PCAN_MESSAGE_STANDARD = 0x00;
	private const int FRAME_SIZE = 14;

	public struct TPCANMsg
	{
		public uint ID;
		public byte MSGTYPE;
		public byte LEN;
		public byte[] DATA;	// 8 bytes
	}

	private static Socket m_Socket = null;

	// btr0btr1 (0x011C = 250 kbit/s) and the frame type are the bus's: the TCP link has neither
	public static uint Init(ushort wBTR0BTR1, int CANMsgType)
	{
		Close();
		string port = Environment.GetEnvironmentVariable("UUT_CAN_PORT");
		try
		{
			m_Socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			m_Socket.NoDelay = true;
			m_Socket.Connect("127.0.0.1", string.IsNullOrEmpty(port) ? 7010 : int.Parse(port));
			return PCAN_ERROR_OK;
		}
		catch (SocketException)
		{
			Close();
			return PCAN_ERROR_REGTEST;
		}
	}

	public static uint Read(out TPCANMsg msg)
	{
		msg = new TPCANMsg();
		msg.DATA = new byte[8];
		if (m_Socket.Available < FRAME_SIZE)
			return PCAN_ERROR_QRCVEMPTY;
		byte[] frame = new byte[FRAME_SIZE];
		for (int n = 0; n < FRAME_SIZE; )
			n += m_Socket.Receive(frame, n, FRAME_SIZE - n, SocketFlags.None);
		msg.ID = BitConverter.ToUInt32(frame, 0);
		msg.MSGTYPE = frame[4];
		msg.LEN = frame[5];
		Array.Copy(frame, 6, msg.DATA, 0, 8);
		return PCAN_ERROR_OK;
	}

	public static uint Write(ref TPCANMsg msg)
	{
		byte[] frame = new byte[FRAME_SIZE];
		BitConverter.GetBytes(msg.ID).CopyTo(frame, 0);	// little endian on this machine
		frame[4] = msg.MSGTYPE;
		frame[5] = msg.LEN;
		Array.Copy(msg.DATA, 0, frame, 6, Math.Min((int)msg.LEN, 8));
		m_Socket.Send(frame);
		return PCAN_ERROR_OK;
	}

	// empties the receive queue
	public static uint ResetClient()
	{
		byte[] junk = new byte[4096];
		while (m_Socket.Available > 0)
			m_Socket.Receive(junk);
		return PCAN_ERROR_OK;
	}

	public static uint Close()
	{
		if (m_Socket != null)
			m_Socket.Close();
		m_Socket = null;
		return PCAN_ERROR_OK;
	}
}
