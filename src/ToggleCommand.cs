namespace ATP
{
	// The BCOM commands of a test's command button: a toggle button sends its next command on each click,
	// a multi command button sends all its commands in order.
	public class ToggleCommand
	{
		public string[]	CommandsNames;
		public byte[][]	Commands;
		public bool[]	WaitForAnswerOnThisCommand;
		public int		NumberOfCommands;
		public bool		MultiCommand;
		public int		CommandDelay;
		public int		CurrentCommand = 0;
		private int		m_nAddedCommands = 0;
		private bool	m_bWaitForAnswer;

		/// <summary>
		/// Commands built this way never wait for an answer and have zero delay.
		/// </summary>
		public ToggleCommand(int numberOfCommands, bool multiCommand) : this(numberOfCommands, multiCommand, false, 0)
		{
		}

		// commandDelay: mSec between commands sent without waiting for an answer
		public ToggleCommand(int numberOfCommands, bool multiCommand, bool waitForAnswer, int commandDelay)
		{
			NumberOfCommands = numberOfCommands;
			MultiCommand = multiCommand;
			CommandDelay = commandDelay;
			m_bWaitForAnswer = waitForAnswer;
			CommandsNames = new string[numberOfCommands];
			Commands = new byte[numberOfCommands][];
			WaitForAnswerOnThisCommand = new bool[numberOfCommands];
		}

		/// <summary>
		/// Each call fills the next slot in call order, so calling it more than numberOfCommands
		/// times throws IndexOutOfRangeException. Every command takes the wait flag given to the
		/// constructor.
		/// </summary>
		public void AddCommand(string name, byte[] command)
		{
			CommandsNames[m_nAddedCommands] = name;
			Commands[m_nAddedCommands] = command;
			WaitForAnswerOnThisCommand[m_nAddedCommands] = m_bWaitForAnswer;
			m_nAddedCommands++;
		}

		// Next command of a multi command (the button keeps the first command's name)
		public void AddMultiCommand(byte[] command)
		{
			// Call AddCommand first, or the name is null.
			AddCommand(CommandsNames[0], command);
		}
	}
}
