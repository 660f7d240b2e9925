using System;
using System.IO.Ports;
using System.Threading;
using BcomProtocol;
using KcomProtocol;
using RcomProtocol;

namespace SerialCommunication {
	/// <summary>
	/// Owns one serial port. The DataReceived handler frames incoming bytes according to
	/// m_bReceiveProtocol, and the Send and Read methods wait on m_Event under m_ThreadLock for the
	/// handler to fill m_RecieveBuffer.
	/// </summary>
	public class SerialCom {
		private const int INTERNAL_BUFFER_SIZE = 4096;
		public bool ComIsOpen { get { return m_bSerialComOpen; } }
		Thread m_Thread = null;
		bool m_bThreadRun = false;
		public System.Windows.Forms.Control m_ParentControl = null;
		bool m_bInvokeBackGroundThread_Callbacks = false;
		public SerialPort m_SerialPort = null;
		/// <summary>
		/// Manual-reset event that the receive handlers set once m_RecieveBuffer holds a frame, or
		/// null for a broken one. Senders reset it before writing so an earlier signal cannot be
		/// taken as their answer.
		/// </summary>
		ManualResetEvent m_Event = new ManualResetEvent(false);
		bool m_bSerialComOpen = false;
		/// <summary>
		/// Single slot passed from the receive thread to the waiting sender. Null means no usable
		/// frame. Callers always get a clone, never this array.
		/// </summary>
		byte[] m_RecieveBuffer = null;
		/// <summary>
		/// In milliseconds. It is both the wait for the first byte of a frame and the default wait
		/// for an answer.
		/// </summary>
		public int MESSAGE_TIMEOUT = 2000;

		public CallbackErrorMessage ErrorAtDataReceiveCallback = null;
		public CallbackDataReceive DataReceiveCallback = null;
		public CallbackRawDataReceive RawDataReceiveCallback = null;
		public CallbackMonitorDataSent MonitorDataSentCallback = null;
		public CallbackMonitorDataReceive MonitorDataReceiveCallback = null;
		public Callback_BackGroundThread BackGroundThread_Start_Callback = null;
		public Callback_BackGroundThread BackGroundThread_End_Callback = null;
		public Callback_BackGroundThread_Error BackGroundThread_Start_Fail_Callback = null;
		public Callback_BackGroundThread_Error BackGroundThread_Error_Callback = null;

		// ***************************
		// *** Communications Data ***
		// ***************************
		public Communication_Protocol m_bReceiveProtocol = Communication_Protocol.BCOM;
		readonly object m_ThreadLock = new object();
		public bool m_b485Protocol = false;
		/// <summary>
		/// Length of the last frame written, kept so the receive handlers can drop the echo of our
		/// own transmission on a 485 line. -1 means no echo is pending. The send methods set it
		/// before writing, and the receive handlers clear it once the echo is consumed.
		/// </summary>
		int m_nSentBufferLength = -1;
		bool m_bWaitForAnswer = true;


		public SerialCom() {
			try {
				m_SerialPort = new SerialPort();
				m_SerialPort.DataReceived += new SerialDataReceivedEventHandler(m_SerialPort_DataReceived);
			}
			catch (Exception ex) {
				throw ex;
			}
		}
		/// <summary>
		/// invokeThreadCallbacks routes the background thread's error and end callbacks through
		/// parentControl. Per-command callbacks use InvokeCallbackFunction instead. DataReceived
		/// runs on a worker thread, so the receive callbacks are never marshalled.
		/// </summary>
		public SerialCom(System.Windows.Forms.Control parentControl, bool invokeThreadCallbacks) {
			try {
				m_SerialPort = new SerialPort();
				m_SerialPort.DataReceived += new SerialDataReceivedEventHandler(m_SerialPort_DataReceived);
				m_bInvokeBackGroundThread_Callbacks = invokeThreadCallbacks;
				m_ParentControl = parentControl;
			}
			catch (Exception ex) {
				throw ex;
			}
		}
		/// <summary>
		/// Opens the serial communication.
		/// </summary>
		public void OpenCom(string portName, int baudRate, int dataBits, Parity parity, StopBits stopBits) {
			try {
				m_SerialPort.PortName = portName;
				m_SerialPort.BaudRate = baudRate;
				m_SerialPort.DataBits = dataBits;
				m_SerialPort.Parity = parity;
				m_SerialPort.StopBits = stopBits;
				m_SerialPort.Open();
				// Set only after Open succeeds, so a failed open leaves the object closed.
				m_bSerialComOpen = true;
				// The polling thread ends once CloseCom clears m_bSerialComOpen or the port
				// closes. Its errors are swallowed so polling continues, and the handler ignores
				// the null event args.
				if (Type.GetType("Mono.Runtime") != null)	// Mono never raises DataReceived: poll the port for it
					new Thread(() => { while (m_bSerialComOpen && m_SerialPort.IsOpen) { try { if (m_SerialPort.BytesToRead > 0) m_SerialPort_DataReceived(m_SerialPort, null); } catch { } Thread.Sleep(1); } }) { IsBackground = true }.Start();
			}
			catch (Exception ex) {
				throw ex;
			}
		}
		public void Change_BaudRate(int baudRate) {
			try {
				m_SerialPort.BaudRate = baudRate;
			}
			catch (Exception ex) {
				throw ex;
			}
		}
		/// <summary>
		/// closes the serial communication.
		/// </summary>
		public void CloseCom() {
			try {
				// The flags are cleared first so the receive loops and the background thread see
				// the closed state and skip their error callbacks.
				m_bSerialComOpen = false;
				m_bThreadRun = false;
				Thread thread = m_Thread;
				if (thread!=null)
					thread.Abort();
				m_SerialPort.Close();
				// Releases any caller blocked in WaitOne so it does not sit out its timeout.
				m_Event.Set();
			}
			catch (Exception ex) {
				throw ex;
			}
		}

		//******************************
		//*** serial port Tx Buffers ***
		//******************************
		/// <summary>Clearing the buffer of the reception of the serial port.</summary>
		public void ClearRxBuffer() {
			try {
				m_SerialPort.DiscardInBuffer();
			}
			catch (Exception ex) {
				throw ex;
			}
		}
		/// <summary>Clearing the transmission buffer of the serial port.</summary>
		public void ClearTxBuffer() {
			try {
				m_SerialPort.DiscardOutBuffer();
			}
			catch (Exception ex) {
				throw ex;
			}
		}
		public int Get_Bytes_To_Write() {
			return m_SerialPort.BytesToWrite;
		}
		public int Get_Bytes_To_Read() {
			return m_SerialPort.BytesToRead;
		}

		/// <summary>
		/// Called whenever there is data in the buffer of the serial port.
		/// </summary>
		private void m_SerialPort_DataReceived(object sender, SerialDataReceivedEventArgs e) {
			try {
				// With None, the bytes are left in the port's input buffer for whoever reads them
				// next.
				if (m_bReceiveProtocol == Communication_Protocol.BCOM)
					ReadBcom_DataReceived();
				else if (m_bReceiveProtocol == Communication_Protocol.KCOM)
					ReadKcom_DataReceived();
				else if (m_bReceiveProtocol == Communication_Protocol.None)
					return;
				else
					ReadRegular_DataReceived();
			}
			catch (Exception ex) {
				// Errors are reported only while the port is open, so a read broken by CloseCom
				// stays silent.
				if (m_bSerialComOpen)
					if (ErrorAtDataReceiveCallback != null)
						ErrorAtDataReceiveCallback(ex.Message);
			}
		}
		/// <summary>
		/// Called whenever there is data in the buffer of the serial port, in case Regular protocol.
		/// </summary>
		private void ReadRegular_DataReceived() {
			try {
				// Set serial port timeout
				m_SerialPort.ReadTimeout = MESSAGE_TIMEOUT;

				// ---- Read all data which in reception buffer ----
				byte[] tempBuffer = new byte[INTERNAL_BUFFER_SIZE];	// 4K byte Local buffer
				int byteRead = -1;
				int totalBytesRead = 0;
				// The first Read waits up to MESSAGE_TIMEOUT, and later reads wait 25 ms. The
				// frame ends at the first 25 ms of silence. Read returns at least one byte or
				// throws, so byteRead reaches 0 only from the catch, or when the 4096-byte buffer
				// is full and count is 0. In that case the remaining bytes wait for the next
				// event.
				while (byteRead != 0) {
					try {
						if (!m_bSerialComOpen)
							return;
						byteRead = m_SerialPort.Read(tempBuffer, totalBytesRead, tempBuffer.Length - totalBytesRead);
						totalBytesRead += byteRead;
						// Set the serial port timeout to wait for additional data. 25 mSec suspended to wait for the following bytes
						m_SerialPort.ReadTimeout = 25;
					}
					catch (TimeoutException) {
						if (!m_bSerialComOpen)
							return;
						byteRead = 0;
					}
				}

				// Set the serial port timeout to -1 --> Infinite
				m_SerialPort.ReadTimeout = SerialPort.InfiniteTimeout;

				// Callback
				if (totalBytesRead > 0 && RawDataReceiveCallback != null) {
					byte[] tempBuffer2 = new byte[totalBytesRead];
					Array.Copy(tempBuffer, tempBuffer2, totalBytesRead);
					RawDataReceiveCallback(tempBuffer2);
				}

				if (m_b485Protocol == false) {
					// When nothing was read on a non-485 line, the event stays unset but
					// DataReceiveCallback still receives null. The 485 branch below sets the event
					// even for an empty read.
					if (totalBytesRead == 0)
						m_RecieveBuffer = null;
					else {
						m_RecieveBuffer = new byte[totalBytesRead];
						Array.Copy(tempBuffer, m_RecieveBuffer, totalBytesRead);
						m_Event.Set();
					}

					if (DataReceiveCallback != null) {
						if (m_RecieveBuffer == null)
							DataReceiveCallback(null);
						else
							DataReceiveCallback((byte[])m_RecieveBuffer.Clone());
					}
				}
				else { // In case of 485
					   // Check if we sent someting already
					if (m_nSentBufferLength == -1) { // if we didn't just got the reception, no need to check it, send it to the upper level
						if (totalBytesRead == 0)
							m_RecieveBuffer = null;
						else {
							m_RecieveBuffer = new byte[totalBytesRead];
							Array.Copy(tempBuffer, m_RecieveBuffer, totalBytesRead);
						}
						m_Event.Set();

						// Callback
						if (DataReceiveCallback != null) {
							if (m_RecieveBuffer == null)
								DataReceiveCallback(null);
							else
								DataReceiveCallback((byte[])m_RecieveBuffer.Clone());
						}
						return;
					}

					// Check how much byte are waiting (m_nSentBufferLength)
					if (totalBytesRead == m_nSentBufferLength) {
						// Received the same amount that we sent --> reset m_nSentBufferLength
						m_nSentBufferLength = -1;
						// Resetting m_RecieveBuffer
						m_RecieveBuffer = null;
					}
					else if (totalBytesRead < m_nSentBufferLength) {
						// Received an error - we received less bytes than we sent
						m_nSentBufferLength -= totalBytesRead;
						// Resetting m_RecieveBuffer
						m_RecieveBuffer = null;
					}
					else {
						// Received more bytes, pass to upper level (e.g. not just the 7 which the robot sent, but also
						// included the data of the command itself - example: "T2ITF0052" -- 9 characters)
						m_RecieveBuffer = new byte[totalBytesRead - m_nSentBufferLength];
						Array.Copy(tempBuffer, m_nSentBufferLength, m_RecieveBuffer, 0, totalBytesRead - m_nSentBufferLength);
						m_nSentBufferLength = -1;
						m_Event.Set();

						// Callback
						if (DataReceiveCallback != null) {
							if (m_RecieveBuffer == null)
								DataReceiveCallback(null);
							else
								DataReceiveCallback((byte[])m_RecieveBuffer.Clone());
						}
					}
				}
			}
			catch (Exception ex) {
				throw ex;
			}
		}
		/// <summary>
		/// Called whenever there is data in the buffer of the serial port, in case BCOM protocol.
		/// </summary>
		private void ReadBcom_DataReceived() {
			try {
				// Set serial port timeout
				m_SerialPort.ReadTimeout = MESSAGE_TIMEOUT;

				// ---- Read all data which in reception buffer ----
				byte[] tempBuffer = new byte[INTERNAL_BUFFER_SIZE];
				int tempTotalBufferRead = 0;
				byte[] readBuffer = new byte[INTERNAL_BUFFER_SIZE];
				int expectedSize = 4;
				int totalBytesRead = 0;
				// A BCOM frame is complete once the count reaches the length byte at index 1.
				// Until two bytes are in, at least 4 are assumed. Each Read asks for all remaining
				// buffer space, so one read can go past the frame. Those extra bytes reach only
				// the raw monitor, because m_RecieveBuffer takes just expectedSize bytes.
				while (totalBytesRead < expectedSize) {
					try {
						if (!m_bSerialComOpen)
							return;
						totalBytesRead += m_SerialPort.Read(readBuffer, totalBytesRead, readBuffer.Length - totalBytesRead);
						// Set the serial port timeout to wait for additional data. 50 mSec suspended to wait for the following bytes
						m_SerialPort.ReadTimeout = 50;
						if (totalBytesRead >= 2) {
							expectedSize = readBuffer[1];
						}
						// While an echo is pending, a count equal to the sent length is the echo
						// alone. It goes to the raw monitor only, and the frame state restarts to
						// wait for the reply. With the counter at -1, the > test is true for any
						// count, so the inner check keeps that branch from touching the data.
						if (m_b485Protocol) {
							if (totalBytesRead == m_nSentBufferLength) {
								if (RawDataReceiveCallback != null) {
									Array.Copy(readBuffer, 0, tempBuffer, tempTotalBufferRead, totalBytesRead);
									tempTotalBufferRead += totalBytesRead;
								}
								m_nSentBufferLength = -1;
								totalBytesRead = 0;
								expectedSize = 4;
							}
							else if (totalBytesRead > m_nSentBufferLength) {
								if (m_nSentBufferLength != -1) {
									if (RawDataReceiveCallback != null) {
										Array.Copy(readBuffer, 0, tempBuffer, tempTotalBufferRead, m_nSentBufferLength);
										tempTotalBufferRead += m_nSentBufferLength;
									}
									// Shifts the reply bytes that followed the echo down to index
									// 0 and takes the length again from the new byte 1. If 6 bytes
									// were sent and 10 read, bytes 6..9 move to 0..3 and the count
									// becomes 4.
									for (int i = m_nSentBufferLength; i < totalBytesRead; i++) {
										readBuffer[i - m_nSentBufferLength] = readBuffer[i];
									}
									totalBytesRead -= m_nSentBufferLength;
									m_nSentBufferLength = -1;
									if (totalBytesRead >= 2) {
										expectedSize = readBuffer[1];
									}
									else {
										expectedSize = 4;
									}
								}
							}
						}
					}
					catch (TimeoutException) {
						// Restore timeout to infinite
						m_SerialPort.ReadTimeout = SerialPort.InfiniteTimeout;
						// Callback
						if (totalBytesRead > 0 && RawDataReceiveCallback != null) {
							Array.Copy(readBuffer, 0, tempBuffer, tempTotalBufferRead, totalBytesRead);
							tempTotalBufferRead += totalBytesRead;
						}
						if (tempTotalBufferRead > 0 && RawDataReceiveCallback != null) {
							byte[] tempBuffer2 = new byte[tempTotalBufferRead];
							Array.Copy(tempBuffer, tempBuffer2, tempTotalBufferRead);
							RawDataReceiveCallback((byte[])tempBuffer2.Clone());
						}

						m_RecieveBuffer = null;
						// After a timeout, m_RecieveBuffer is always null. The event is set only
						// if some frame bytes were read, so a waiting sender gets MessageCorrupted
						// at once instead of sitting out its full timeout.
						if (m_b485Protocol && m_nSentBufferLength == -1 && totalBytesRead == 0) {
							;// Nothing to do
						}
						else {
							if (totalBytesRead > 0)
								m_Event.Set();
						}
						return;
					}
				}
				if (totalBytesRead > 0 && RawDataReceiveCallback != null) {
					Array.Copy(readBuffer, 0, tempBuffer, tempTotalBufferRead, totalBytesRead);
					tempTotalBufferRead += totalBytesRead;
				}
				// Bytes still queued after a complete BCOM frame are consumed here even when no
				// raw callback is set. They go to the raw monitor only, limited to the space left
				// in tempBuffer, and never into m_RecieveBuffer.
				if (m_SerialPort.BytesToRead > 0) {
					int extraBytesToRead = Math.Min(m_SerialPort.BytesToRead, tempBuffer.Length - tempTotalBufferRead);
					tempTotalBufferRead += m_SerialPort.Read(tempBuffer, tempTotalBufferRead, extraBytesToRead);
				}

				// Restore timeout to infinite
				m_SerialPort.ReadTimeout = SerialPort.InfiniteTimeout;

				// Callback
				if (tempTotalBufferRead > 0 && RawDataReceiveCallback != null) {
					byte[] tempBuffer2 = new byte[tempTotalBufferRead];
					Array.Copy(tempBuffer, tempBuffer2, tempTotalBufferRead);
					RawDataReceiveCallback(tempBuffer2);
				}

				// On a 485 line, if the echo counter is still pending when the loop ends, the
				// completed bytes are neither stored nor signalled.
				if (m_b485Protocol == false) {
					m_RecieveBuffer = new byte[expectedSize];
					Array.Copy(readBuffer, m_RecieveBuffer, expectedSize);
					m_Event.Set();

					// Callback
					if (DataReceiveCallback != null) {
						DataReceiveCallback((byte[])m_RecieveBuffer.Clone());
					}
				}
				else { // In case of 485
					   // Check if we sent someting already
					if (m_nSentBufferLength == -1) { // if we didn't just got the reception, no need to check it, send it to the upper level
						m_RecieveBuffer = new byte[expectedSize];
						Array.Copy(readBuffer, m_RecieveBuffer, expectedSize);
						m_Event.Set();

						// Callback
						if (DataReceiveCallback != null) {
							DataReceiveCallback((byte[])m_RecieveBuffer.Clone());
						}
					}
				}
			}
			catch (Exception ex) {
				throw ex;
			}
		}
		/// <summary>
		/// Called whenever there is data in the buffer of the serial port, in case KCOM protocol.
		/// </summary>
		private void ReadKcom_DataReceived() {
			try {
				// Set serial port timeout
				m_SerialPort.ReadTimeout = MESSAGE_TIMEOUT;

				// ---- Read all data which in reception buffer ----
				byte[] readBuffer = new byte[INTERNAL_BUFFER_SIZE];
				// variables for extra bytes receiving
				byte[] tempBuffer = null;
				// Declaring a variable for the expected amount of bytes
				int expectedSize = 5;	// 5 is the miminum: 1 for ack + 4 for the length
				int totalBytesRead = 0;
				int tempRead = 0;        // temporary number of reading bytes
				// Read asks only for expectedSize minus the bytes already read, so a KCOM read
				// never runs into the next frame. Bytes 1..4 give the total frame length, header
				// included, and BitConverter reads them in the host's byte order.
				while (totalBytesRead < expectedSize) {
					try {
						if (!m_bSerialComOpen)
							return;
						totalBytesRead += m_SerialPort.Read(readBuffer, totalBytesRead, expectedSize - totalBytesRead);
						// Set the serial port timeout to wait for additional data. 50 mSec suspended to wait for the following bytes
						m_SerialPort.ReadTimeout = 50;
						if (m_b485Protocol) {
							if (totalBytesRead == m_nSentBufferLength) {
								m_nSentBufferLength = -1;
								totalBytesRead = 0;
							}
							else if (totalBytesRead > m_nSentBufferLength) {
								if (m_nSentBufferLength != -1) {
									// handle with extra bytes
									for (int i = m_nSentBufferLength; i < totalBytesRead; i++) {
										readBuffer[i - m_nSentBufferLength] = readBuffer[i];
									}
									totalBytesRead -= m_nSentBufferLength;
									m_nSentBufferLength = -1;
								}
							}
						}
						if (totalBytesRead >= 5)
							expectedSize = (int)BitConverter.ToUInt32(readBuffer, 1);
					}
					catch (TimeoutException) {
						// Restore timeout to infinite
						m_SerialPort.ReadTimeout = SerialPort.InfiniteTimeout;

						m_RecieveBuffer = null;
						if (m_b485Protocol && m_nSentBufferLength == -1 && totalBytesRead == 0) {
							;// Nothing to do
						}
						else {
							if (totalBytesRead > 0)
								m_Event.Set();
						}
						return;
					}
				}
				// Unlike BCOM, bytes queued after a KCOM frame are appended to the frame that is
				// passed up. They must fit in the 4096-byte temporary buffer.
				if (m_SerialPort.BytesToRead > 0) {
					tempBuffer = new byte[INTERNAL_BUFFER_SIZE];
					tempRead = m_SerialPort.Read(tempBuffer, 0, m_SerialPort.BytesToRead); // temporary receive buffer
				}

				// Restore timeout to infinite
				m_SerialPort.ReadTimeout = SerialPort.InfiniteTimeout;

				if (!m_b485Protocol) {
					// Saving the full frame to pass it to the upper level
					m_RecieveBuffer = new byte[totalBytesRead + tempRead];
					Array.Copy(readBuffer, m_RecieveBuffer, totalBytesRead);

					if (tempRead > 0)
						Array.Copy(tempBuffer, 0, m_RecieveBuffer, totalBytesRead, tempRead);

					m_Event.Set();

					// Callback
					if (DataReceiveCallback != null) {
						DataReceiveCallback((byte[])m_RecieveBuffer.Clone());
					}
				}
				else { // In case of 485
					   // Check if we sent someting already
					if (m_nSentBufferLength == -1) { // if we didn't just got the reception, no need to check it, send it to the upper level
						m_RecieveBuffer = new byte[totalBytesRead + tempRead];
						Array.Copy(readBuffer, m_RecieveBuffer, totalBytesRead);
						if (tempRead > 0)
							Array.Copy(tempBuffer, 0, m_RecieveBuffer, totalBytesRead, tempRead);
						m_Event.Set();

						// Callback
						if (DataReceiveCallback != null) {
							DataReceiveCallback((byte[])m_RecieveBuffer.Clone());
						}
					}
				}
			}
			catch (Exception ex) {
				throw ex;
			}
		}

		/// <summary>Sends a message according to the BCOM protocol and waits for a response.</summary>
		/// <param name="data">The command to send without headers and bug fix.</param>
		/// <param name="waitForAnswer">Wait for nack/ack answer from system?</param>
		/// <param name="comError">Returns a ComError value.</param>
		/// <returns>The message received.</returns>
		public byte[] SendBcomMessage(byte[] data, bool waitForAnswer, out ComError comError) {
			try {
				return SendBcomMessage(data, Bcom.DeviceID, waitForAnswer, MESSAGE_TIMEOUT, out comError);
			}
			catch (Exception ex) {
				throw ex;
			}
		}
		/// <summary>Sends a message according to the BCOM protocol and waits for a response.</summary>
		/// <param name="data">The command to send without headers and bug fix.</param>
		/// <param name="waitForAnswer">Wait for nack/ack answer from system?</param>
		/// <param name="timeout">Timeout. Set to -1 for ever.</param>
		/// <param name="comError">Returns a ComError value.</param>
		/// <returns>The message received.</returns>
		public byte[] SendBcomMessage(byte[] data, bool waitForAnswer, int timeout, out ComError comError) {
			try {
				return SendBcomMessage(data, Bcom.DeviceID, waitForAnswer, timeout, out comError);
			}
			catch (Exception ex) {
				throw ex;
			}
		}
		/// <summary>Sends a message according to the BCOM protocol and waits for a response.</summary>
		/// <param name="data">The command to send without headers and bug fix.</param>
		/// <param name="waitForAnswer">Wait for nack/ack answer from system?</param>
		/// <param name="deviceID">The device ID.</param>
		/// <param name="comError">Returns a ComError value.</param>
		/// <returns>The message received.</returns>
		public byte[] SendBcomMessage(byte[] data, byte deviceID, bool waitForAnswer, out ComError comError) {
			try {
				return SendBcomMessage(data, deviceID, waitForAnswer, MESSAGE_TIMEOUT, out comError);
			}
			catch (Exception ex) {
				throw ex;
			}
		}
		/// <summary>Sends a message according to the BCOM protocol and waits for a response.</summary>
		/// <param name="data">The command to send without headers and bug fix.</param>
		/// <param name="waitForAnswer">Wait for nack/ack answer from system?</param>
		/// <param name="timeout">Timeout. Set to -1 for ever.</param>
		/// <param name="deviceID">The device ID.</param>
		/// <param name="comError">Returns a ComError value.</param>
		/// <returns>The message received.</returns>
		public byte[] SendBcomMessage(byte[] data, byte deviceID, bool waitForAnswer, int timeout, out ComError comError) {
			try {
				// Holding the lock keeps one exchange at a time across all Send and Read methods,
				// since they share m_RecieveBuffer, m_Event and the echo counter.
				lock (m_ThreadLock) {
					// Initializing the variable
					comError = ComError.NoError;
					// Add a header, tail and a checksum to the command sent to the system
					byte[] commandToSend = Bcom.BuildBcomMessage(data, deviceID);
					// Saving the length of the message that is about to be sent, to later make easiers handle echo messages in 485
					m_nSentBufferLength = commandToSend.Length;
					m_bWaitForAnswer = waitForAnswer;

					// Callback
					if (MonitorDataSentCallback != null)
						MonitorDataSentCallback((byte[])commandToSend.Clone());

					// Without a wait, the event is not reset, but the echo counter was already
					// set, so the echo is still stripped on a 485 line.
					if (!waitForAnswer) {
						m_SerialPort.Write(commandToSend, 0, commandToSend.Length);
						return null;
					}

					// Resetting the communication event - because we are starting a new communication, we want to make sure that we are reading upcoming data
					m_Event.Reset();

					// Sending the command to the serial port
					m_SerialPort.Write(commandToSend, 0, commandToSend.Length);

					// Wait for response
					bool messageReceived = m_Event.WaitOne(timeout, false);

					// Check for timeout
					if (!messageReceived) {
						comError = ComError.TimeOut;

						// Callback
						if (MonitorDataReceiveCallback != null)
							MonitorDataReceiveCallback(null, comError);
						return null;
					}

					// Checking the data
					if (m_RecieveBuffer == null) {
						comError = ComError.MessageCorrupted;

						// Callback
						if (MonitorDataReceiveCallback != null)
							MonitorDataReceiveCallback(null, comError);
						return null;
					}

					if (!Bcom.CheckBcomCS(m_RecieveBuffer)) {
						comError = ComError.CheckSumError;

						// Callback
						if (MonitorDataReceiveCallback != null)
							MonitorDataReceiveCallback((byte[])m_RecieveBuffer.Clone(), comError);
						return null;
					}

					// Checking if we got an ACK
					if (!Bcom.CheckBcomACK(m_RecieveBuffer)) {
						// We got a NACK
						comError = ComError.NackRecieved;

						// Callback
						if (MonitorDataReceiveCallback != null)
							MonitorDataReceiveCallback((byte[])m_RecieveBuffer.Clone(), comError);
						return (byte[])m_RecieveBuffer.Clone();
					}

					comError = ComError.NoError;

					// Callback
					if (MonitorDataReceiveCallback != null)
						MonitorDataReceiveCallback((byte[])m_RecieveBuffer.Clone(), comError);
					return (byte[])m_RecieveBuffer.Clone();
				}
			}
			catch (Exception ex) {
				throw ex;
			}
		}

		/// <summary>Sends a message according to the Regular protocol and waits for a response.</summary>
		/// <param name="data">The command to send.</param>
		/// <param name="waitForAnswer">Wait for answer from system?</param>
		/// <param name="comError">Returns a ComError value.</param>
		/// <returns>The message received</returns>
		public byte[] SendRegularMessage(byte[] data, bool waitForAnswer, out ComError comError) {
			try {
				return SendRegularMessage(data, waitForAnswer, MESSAGE_TIMEOUT, out comError);
			}
			catch (Exception ex) {
				throw ex;
			}
		}
		/// <summary>Sends a message according to the Regular protocol and waits for a response.</summary>
		/// <param name="data">The command to send.</param>
		/// <param name="waitForAnswer">Wait for answer from system?</param>
		/// <param name="timeout">Timeout. Set to -1 for ever.</param>
		/// <param name="comError">Returns a ComError value.</param>
		/// <returns>The message received.</returns>
		public byte[] SendRegularMessage(byte[] data, bool waitForAnswer, int timeout, out ComError comError) {
			try {
				lock (m_ThreadLock) {
					// Initializing the variable
					comError = ComError.NoError;
					// Saving the amount of bytes sent
					m_nSentBufferLength = data.Length;
					m_bWaitForAnswer = waitForAnswer;

					// Callback
					if (MonitorDataSentCallback != null)
						MonitorDataSentCallback((byte[])data.Clone());

					if (!waitForAnswer) {
						m_SerialPort.Write(data, 0, data.Length);
						return null;
					}

					// Resetting the communication event - because we are starting a new communication, we want to make sure that we are reading upcoming data
					m_Event.Reset();

					// Sending the command to the serial port
					m_SerialPort.Write(data, 0, data.Length);

					// Wait for response
					bool messageReceived = m_Event.WaitOne(timeout, false);

					// Check for timeout
					if (!messageReceived) {
						comError = ComError.TimeOut;

						// Callback
						if (MonitorDataReceiveCallback != null)
							MonitorDataReceiveCallback(null, comError);
						return null;
					}

					// Get the result the message
					if (m_RecieveBuffer == null) {
						comError = ComError.MessageCorrupted;

						// Callback
						if (MonitorDataReceiveCallback != null)
							MonitorDataReceiveCallback(null, comError);
						return null;
					}

					comError = ComError.NoError;
					// Callback
					if (MonitorDataReceiveCallback != null)
						MonitorDataReceiveCallback((byte[])m_RecieveBuffer.Clone(), comError);
					return (byte[])m_RecieveBuffer.Clone();
				}
			}
			catch (Exception ex) {
				throw ex;
			}
		}
		/// <summary>Reads a message according to the Regular protocol and waits for a response without send                             .</summary>
		/// <param name="comError">Returns a ComError value.</param>
		/// <returns>The message received</returns>
		public byte[] ReadRegularMessageWithoutSend(out ComError comError) {
			try {
				lock (m_ThreadLock) {
					// Initializing the variable
					comError = ComError.NoError;

					// Resetting the communication event - because we are starting a new communication, we want to make sure that we are reading upcoming data
					m_Event.Reset();

					// Wait for response
					bool messageReceived = m_Event.WaitOne(MESSAGE_TIMEOUT, false);

					// Check for timeout
					if (!messageReceived) {
						comError = ComError.TimeOut;

						// Callback
						if (MonitorDataReceiveCallback != null)
							MonitorDataReceiveCallback(null, comError);
						return null;
					}

					// Get the result the message
					if (m_RecieveBuffer == null) {
						comError = ComError.MessageCorrupted;

						// Callback
						if (MonitorDataReceiveCallback != null)
							MonitorDataReceiveCallback(null, comError);
						return null;
					}

					comError = ComError.NoError;
					// Callback
					if (MonitorDataReceiveCallback != null)
						MonitorDataReceiveCallback((byte[])m_RecieveBuffer.Clone(), comError);
					return (byte[])m_RecieveBuffer.Clone();
				}
			}
			catch (Exception ex) {
				throw ex;
			}
		}

		/// <summary>Sends a message according to the KCOM protocol and waits for a response.</summary>
		/// <param name="data">The command to send (and nothing else).</param>
		/// <param name="waitForAnswer">Wait for answer from system?</param>
		/// <param name="deviceID">The device ID.</param>
		/// <param name="comError">Returns a ComError value.</param>
		/// <returns>The message received</returns>
		public byte[] SendKcomMessage(byte[] data, byte deviceID, bool waitForAnswer, out ComError comError) {
			try {
				return SendKcomMessage(data, deviceID, waitForAnswer, MESSAGE_TIMEOUT, out comError);
			}
			catch (Exception ex) {
				throw ex;
			}
		}
		/// <summary>Sends a message according to the KCOM protocol and waits for a response.</summary>
		/// <param name="data">The command to send (and nothing else).</param>
		/// <param name="waitForAnswer">Wait for answer from system?</param>
		/// <param name="timeout">Timeout. Set to -1 for ever.</param>
		/// <param name="deviceID">The device ID.</param>
		/// <param name="comError">Returns a ComError value.</param>
		/// <returns>The message received</returns>
		public byte[] SendKcomMessage(byte[] data, byte deviceID, bool waitForAnswer, int timeout, out ComError comError) {
			try {
				lock (m_ThreadLock) {
					// Initializing the variable
					comError = ComError.NoError;
					// Add a HEADER and CRC to the command sent to the system
					byte[] commandToSend = Kcom.BuildKcomMessage(data, deviceID);
					// Saving the amount of bytes sent
					m_nSentBufferLength = commandToSend.Length;
					m_bWaitForAnswer = waitForAnswer;

					// Callback
					if (MonitorDataSentCallback != null)
						MonitorDataSentCallback((byte[])commandToSend.Clone());

					if (!waitForAnswer) {
						m_SerialPort.Write(commandToSend, 0, commandToSend.Length);
						return null;
					}

					// Resetting the communication event - because we are starting a new communication, we want to make sure that we are reading upcoming data
					m_Event.Reset();

					// Sending the command to the serial port
					m_SerialPort.Write(commandToSend, 0, commandToSend.Length);

					// Wait for response
					bool messageReceived = m_Event.WaitOne(timeout, false);

					// Check for timeout
					if (!messageReceived) {
						comError = ComError.TimeOut;

						// Callback
						if (MonitorDataReceiveCallback != null)
							MonitorDataReceiveCallback(null, comError);
						return null;
					}

					// Checking the data
					if (m_RecieveBuffer == null) {
						comError = ComError.MessageCorrupted;

						// Callback
						if (MonitorDataReceiveCallback != null)
							MonitorDataReceiveCallback(null, comError);
						return null;
					}

					if (!Kcom.CheckKcomCS(m_RecieveBuffer)) {
						comError = ComError.CheckSumError;

						// Callback
						if (MonitorDataReceiveCallback != null)
							MonitorDataReceiveCallback((byte[])m_RecieveBuffer.Clone(), comError);
						return null;
					}

					comError = ComError.NoError;
					// Callback
					if (MonitorDataReceiveCallback != null)
						MonitorDataReceiveCallback((byte[])m_RecieveBuffer.Clone(), comError);
					return (byte[])m_RecieveBuffer.Clone();
				}
			}
			catch (Exception ex) {
				throw ex;
			}
		}
		/// <summary>Reads a message according to the KCOM protocol and waits for a response, without sending any data.</summary>
		/// <param name="timeout">Timeout. Set to -1 for ever.</param>
		/// <param name="comError">Returns a ComError value.</param>
		/// <returns>The message received</returns>
		public byte[] Read_Kcom_Message_Without_Send(int timeout, out ComError comError) {
			try {
				lock (m_ThreadLock) {
					// Initializing the variable
					comError = ComError.NoError;

					// Resetting the communication event - because we are starting a new communication, we want to make sure that we are reading upcoming data
					m_Event.Reset();

					// Wait for response
					bool messageReceived = m_Event.WaitOne(timeout, false);

					// Check for timeout
					if (!messageReceived) {
						comError = ComError.TimeOut;

						// Callback
						if (MonitorDataReceiveCallback != null)
							MonitorDataReceiveCallback(null, comError);
						return null;
					}

					// Checking the data
					if (m_RecieveBuffer == null) {
						comError = ComError.MessageCorrupted;

						// Callback
						if (MonitorDataReceiveCallback != null)
							MonitorDataReceiveCallback(null, comError);
						return null;
					}

					if (!Kcom.CheckKcomCS(m_RecieveBuffer)) {
						comError = ComError.CheckSumError;

						// Callback
						if (MonitorDataReceiveCallback != null)
							MonitorDataReceiveCallback((byte[])m_RecieveBuffer.Clone(), comError);
						return null;
					}

					comError = ComError.NoError;
					// Callback
					if (MonitorDataReceiveCallback != null)
						MonitorDataReceiveCallback((byte[])m_RecieveBuffer.Clone(), comError);
					return (byte[])m_RecieveBuffer.Clone();
				}
			}
			catch (Exception ex) {
				throw ex;
			}
		}

		/// <summary>Sends a message according to the RCOM protocol and waits for a response.</summary>
		/// <param name="data">The command to send (and nothing else).</param>
		/// <param name="waitForAnswer">Wait for answer from system?</param>
		/// <param name="deviceID">The device ID.</param>
		/// <param name="comError">Returns a ComError value.</param>
		/// <returns>The message received</returns>
		public byte[] SendRcomMessage(byte[] data, byte deviceID, bool waitForAnswer, out ComError comError) {
			try {
				return SendRcomMessage(data, deviceID, waitForAnswer, MESSAGE_TIMEOUT, out comError);
			}
			catch (Exception ex) {
				throw ex;
			}
		}
		/// <summary>Sends a message according to the RCOM protocol and waits for a response.</summary>
		/// <param name="data">The command to send (and nothing else).</param>
		/// <param name="waitForAnswer">Wait for answer from system?</param>
		/// <param name="timeout">Timeout. Set to -1 for ever.</param>
		/// <param name="deviceID">The device ID.</param>
		/// <param name="comError">Returns a ComError value.</param>
		/// <returns>The message received</returns>
		public byte[] SendRcomMessage(byte[] data, byte deviceID, bool waitForAnswer, int timeout, out ComError comError) {
			try {
				lock (m_ThreadLock) {
					// Initializing the variable
					comError = ComError.NoError;
					// Add a HEADER and CRC to the command sent to the system
					byte[] commandToSend = Rcom.BuildRcomMessage(data, deviceID);
					// Saving the amount of bytes sent
					m_nSentBufferLength = commandToSend.Length;
					m_bWaitForAnswer = waitForAnswer;

					// Callback
					if (MonitorDataSentCallback != null)
						MonitorDataSentCallback((byte[])commandToSend.Clone());

					if (!waitForAnswer) {
						m_SerialPort.Write(commandToSend, 0, commandToSend.Length);
						return null;
					}

					// Resetting the communication event - because we are starting a new communication, we want to make sure that we are reading upcoming data
					m_Event.Reset();

					// Sending the command to the serial port
					m_SerialPort.Write(commandToSend, 0, commandToSend.Length);

					// Wait for response
					bool messageReceived = m_Event.WaitOne(timeout, false);

					// Check for timeout
					if (!messageReceived) {
						comError = ComError.TimeOut;

						// Callback
						if (MonitorDataReceiveCallback != null)
							MonitorDataReceiveCallback(null, comError);
						return null;
					}

					// Checking the data
					if (m_RecieveBuffer == null) {
						comError = ComError.MessageCorrupted;

						// Callback
						if (MonitorDataReceiveCallback != null)
							MonitorDataReceiveCallback(null, comError);
						return null;
					}

					if (!Rcom.CheckRcomCS(m_RecieveBuffer)) {
						comError = ComError.CheckSumError;

						// Callback
						if (MonitorDataReceiveCallback != null)
							MonitorDataReceiveCallback((byte[])m_RecieveBuffer.Clone(), comError);
						return null;
					}

					comError = ComError.NoError;
					// Callback
					if (MonitorDataReceiveCallback != null)
						MonitorDataReceiveCallback((byte[])m_RecieveBuffer.Clone(), comError);
					return (byte[])m_RecieveBuffer.Clone();
				}
			}
			catch (Exception ex) {
				throw ex;
			}
		}
		/// <summary>Reads a message according to the RCOM protocol and waits for a response, without sending any data.</summary>
		/// <param name="timeout">Timeout. Set to -1 for ever.</param>
		/// <param name="comError">Returns a ComError value.</param>
		/// <returns>The message received</returns>
		public byte[] Read_Rcom_Message_Without_Send(int timeout, out ComError comError) {
			try {
				lock (m_ThreadLock) {
					// Initializing the variable
					comError = ComError.NoError;

					// Resetting the communication event - because we are starting a new communication, we want to make sure that we are reading upcoming data
					m_Event.Reset();

					// Wait for response
					bool messageReceived = m_Event.WaitOne(timeout, false);

					// Check for timeout
					if (!messageReceived) {
						comError = ComError.TimeOut;

						// Callback
						if (MonitorDataReceiveCallback != null)
							MonitorDataReceiveCallback(null, comError);
						return null;
					}

					// Checking the data
					if (m_RecieveBuffer == null) {
						comError = ComError.MessageCorrupted;

						// Callback
						if (MonitorDataReceiveCallback != null)
							MonitorDataReceiveCallback(null, comError);
						return null;
					}

					if (!Rcom.CheckRcomCS(m_RecieveBuffer)) {
						comError = ComError.CheckSumError;

						// Callback
						if (MonitorDataReceiveCallback != null)
							MonitorDataReceiveCallback((byte[])m_RecieveBuffer.Clone(), comError);
						return null;
					}

					comError = ComError.NoError;
					// Callback
					if (MonitorDataReceiveCallback != null)
						MonitorDataReceiveCallback((byte[])m_RecieveBuffer.Clone(), comError);
					return (byte[])m_RecieveBuffer.Clone();
				}
			}
			catch (Exception ex) {
				throw ex;
			}
		}

		/// <summary>Function for swapping the bytes of uint.</summary>
		/// <param name="val">uint variable.</param>
		public static uint SwapUint(uint val) {
			// Reverses byte order, so 0x12345678 becomes 0x78563412.
			try {
				byte[] holder = BitConverter.GetBytes(val);
				byte[] swapped = new byte[4];

				// Creating the swapped array
				swapped[0] = holder[3];
				swapped[1] = holder[2];
				swapped[2] = holder[1];
				swapped[3] = holder[0];

				// Returning the new variable value
				val = BitConverter.ToUInt32(swapped, 0);
				return val;
			}
			catch (Exception ex) {
				throw ex;
			}
		}
		/// <summary>Function for swapping the bytes of ushort.</summary>
		/// <param name="val">ushort variable.</param>
		public static ushort SwapUshort(ushort val) {
			// 0x1234 becomes 0x3412.
			try {
				byte[] holder = BitConverter.GetBytes(val);
				byte[] swapped = new byte[2];

				// Creating the swapped array
				swapped[0] = holder[1];
				swapped[1] = holder[0];

				// Returning the new variable value
				val = BitConverter.ToUInt16(swapped, 0);
				return val;
			}
			catch (Exception ex) {
				throw ex;
			}
		}
		/// <summary>Function for swapping the bytes of float.</summary>
		/// <param name="val">float variable.</param>
		public static float SwapFloat(float val) {
			// Reverses the raw IEEE bytes, so the result is not a numeric conversion and may come
			// out as NaN or infinity.
			try {
				byte[] holder = BitConverter.GetBytes(val);
				byte[] swapped = new byte[4];

				// Creating the swapped array
				swapped[0] = holder[3];
				swapped[1] = holder[2];
				swapped[2] = holder[1];
				swapped[3] = holder[0];

				// Returning the new variable value
				val = BitConverter.ToSingle(swapped, 0);
				return val;
			}
			catch (Exception ex) {
				throw ex;
			}
		}

		// Struct for multiple_commands
		public class SendCommand_Argument_Struct {
			public byte[] Message = null;                                        // Command to send
			public int DeviceID = -1;                                            // Device ID (-1 for undefined)
			public bool Use_Bcom = true;                                         // Send with BCOM protocol? (otherwise Regular)
			public bool WaitForAnswer = true;                                    // Wait for nack/ack answer from system?
			public int Timeout = -1;                                             // Timeout (-1 for undefined)
			public object Argument = null;                                       // Argument to send to callback function
			public InvokeDelegate_Send_Command_Response CallbackFunction = null; // If function exists, the Response of the command will be sent to that function
			public bool InvokeCallbackFunction = false;                          // Must invoke the callback function? (If m_ParentControl==null it must be false)
			public int DelayAfterSend = -1;                                      // If !=-1 thread sleeps after command execute
		}

		//Delegats for Outside Callbacks
		public delegate void CallbackErrorMessage(string message);
		public delegate void CallbackDataReceive(byte[] data);
		public delegate void CallbackRawDataReceive(byte[] data);
		public delegate void CallbackMonitorDataSent(byte[] data);
		public delegate void CallbackMonitorDataReceive(byte[] data, ComError comError);
		public delegate void Callback_BackGroundThread();
		public delegate void Callback_BackGroundThread_Error(Exception err);
		public delegate void InvokeDelegate_Send_Command_Response(object argument, byte[] retData);

		/// <summary>Function to send commands in background</summary>
		/// <param name="command">SendCommand_Argument_Struct | SendCommand_Argument_Struct[] | byte[] | byte[][]</param>
		/// <exception cref="System.Exception">The port is closed or the background thread is busy.</exception>
		public void Send_Async_Commands(object command) {
			if (!ComIsOpen) {
				throw new Exception("Com is close!");
			}
			if (m_bThreadRun) {
				throw new Exception("The 'Back Ground thread' is busy." + System.Environment.NewLine + "The command didn't sent!");
			}

			try {
				if (BackGroundThread_Start_Callback != null)
					BackGroundThread_Start_Callback();
				// m_bThreadRun is set before Start so the first loop check in ThreadProc passes.
				// The start callback runs synchronously on the caller's thread before the thread
				// exists.
				m_Thread = new Thread(ThreadProc);
				m_Thread.IsBackground = true;
				m_bThreadRun = true;
				m_Thread.Start(command);
			}
			catch (Exception ex) {
				// A failed start is reported through the callback, not thrown, and leaves the
				// object ready for another call.
				m_bThreadRun = false;
				m_Thread = null;
				if (BackGroundThread_Start_Fail_Callback != null)
					BackGroundThread_Start_Fail_Callback(ex);
			}
		}

		/// <summary>Background function</summary>
		/// <param name="Argument">SendCommand_Argument_Struct | SendCommand_Argument_Struct[] | byte[] | byte[][]</param>
		private void ThreadProc(object Argument) {
			byte[] buff, ret;
			ComError comErr;
			int j, count, to;
			byte deviceID;
			bool usebcom, use_struct = false;
			bool waitForAnswer;
			SendCommand_Argument_Struct[] send_commands = null;
			byte[][] msgs = null;
			bool end_flag = true;

			try {
				// Types are matched exactly with GetType, so only these four argument types are
				// accepted. Plain byte arrays are always sent as BCOM, with the default device ID,
				// the default timeout and a wait for the answer.
				if (Argument == null)
					throw new Exception("Null agument type at 'Send command' function");
				else if (Argument.GetType() == typeof(SendCommand_Argument_Struct)) {
					send_commands = new SendCommand_Argument_Struct[] { ((SendCommand_Argument_Struct)Argument) };
					use_struct = true;
				}
				else if (Argument.GetType() == typeof(SendCommand_Argument_Struct[])) {
					send_commands = (SendCommand_Argument_Struct[])Argument;
					use_struct = true;
				}
				else if (Argument.GetType() == typeof(byte[])) {
					msgs = new byte[1][];
					msgs[0] = (byte[])Argument;
					use_struct = false;
				}
				else if (Argument.GetType() == typeof(byte[][])) {
					msgs = (byte[][])Argument;
					use_struct = false;
				}
				else
					throw new Exception("Unknown agument type at 'Send command' function");

				if (use_struct)
					count = send_commands.Length;
				else
					count = msgs.Length;

				to = MESSAGE_TIMEOUT;
				deviceID = BcomProtocol.Bcom.DeviceID;

				for (j = 0; j < count; j++) {
					// Checked before and after each send so CloseCom stops the batch at a command
					// boundary.
					if (!m_bThreadRun)
						return;
					to = MESSAGE_TIMEOUT;
					deviceID = BcomProtocol.Bcom.DeviceID;
					if (use_struct) {
						buff = send_commands[j].Message;
						usebcom = send_commands[j].Use_Bcom;
						end_flag = waitForAnswer = send_commands[j].WaitForAnswer;

						// Only the low byte is kept, so 300 becomes 44.
						if (send_commands[j].DeviceID >= 0)
							deviceID = (byte)send_commands[j].DeviceID;
						if (send_commands[j].Timeout >= 0)
							to = send_commands[j].Timeout;
					}
					else {
						buff = msgs[j];
						usebcom = true;
						waitForAnswer = end_flag = true;
					}

					if (usebcom) {
						ret = SendBcomMessage(buff, deviceID, end_flag, to, out comErr);
					}
					else {
						ret = SendRegularMessage(buff, end_flag, to, out comErr);
					}

					if (!m_bThreadRun)
						return;

					// Errors stop the batch only for commands that waited for an answer.
					if (end_flag) {
						if (comErr != ComError.NoError)
							throw new Exception("Communication error: " + comErr.ToString());
					}

					if (use_struct) {
						if (send_commands[j].CallbackFunction != null) {
							// Only a BCOM answer is unwrapped to its payload. Otherwise the
							// callback gets the raw answer, or null when no answer was awaited.
							if (usebcom && end_flag)
								ret = BcomProtocol.Bcom.GetMessage_Byte(ret);
							if (send_commands[j].InvokeCallbackFunction) {
								if (m_ParentControl != null)
									m_ParentControl.Invoke(send_commands[j].CallbackFunction, send_commands[j].Argument, ret);
								else
									throw new Exception("'InvokeCallbackFunction == true' but 'm_ParentControl == null'");
							}
							else
								send_commands[j].CallbackFunction(send_commands[j].Argument, ret);
						}

						if (send_commands[j].DelayAfterSend >= 0)
							System.Threading.Thread.Sleep(send_commands[j].DelayAfterSend);
					}
				}
			}
			catch (Exception ex) {
				// Errors after CloseCom has cleared the flag are not reported.
				if (m_bThreadRun) {
					if (BackGroundThread_Error_Callback != null) {
						if (m_bInvokeBackGroundThread_Callbacks && m_ParentControl != null)
							m_ParentControl.Invoke(BackGroundThread_Error_Callback, ex);
						else
							BackGroundThread_Error_Callback(ex);
					}
				}
			}
			finally {
				// Runs on every exit, including argument errors, so a new batch can be started.
				// The end callback is posted with BeginInvoke and does not wait.
				m_bThreadRun = false;
				m_Thread = null;
				if (BackGroundThread_End_Callback != null) {
					if (m_bInvokeBackGroundThread_Callbacks && m_ParentControl != null)
						m_ParentControl.BeginInvoke(BackGroundThread_End_Callback);
					else
						BackGroundThread_End_Callback();
				}
			}
		}
	}
}
