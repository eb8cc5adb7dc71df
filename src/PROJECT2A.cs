/// <summary>
/// Reads fixed-layout student records through a COBOL runtime file handler, averages four 3-digit
/// scores per record, assigns a letter grade and writes a 30-byte result record to a second file.
/// All data lives in one 944-byte working block. Records and flags sit below offset 512, and two
/// 216-byte control blocks at 512 and 728 are passed to lazily loaded handler objects together with
/// a two-byte opcode. _MF_MAIN sets the control blocks up on the first call, sends the starting
/// opcodes, then loops read, compute and write until a read sets the end flag at byte 441's
/// neighbour 440. Main wraps this so _MF_CANCEL runs even after an exception.
/// </summary>
[MicroFocus.COBOL.Info.SettingsAttribute(0, 10244, 0)]
[MicroFocus.COBOL.Info.CharsetAttribute("ASCII")]
[MicroFocus.COBOL.Info.DebugIDYFileAttribute("\"C:\\Users\\DevUser\\Documents\\Visual Studio 2012\\Projects\\COBOLProject2A\\COBOLProject2A" +
	"\"\\.\\bin\\Debug\\COBOLProject2A.PROJECT2A.idy")]
[MicroFocus.COBOL.Info.CallableAttribute()]
public class PROJECT2A : MicroFocus.COBOL.Program.IObjectControl
{
	/// <summary>
	/// Kept as fields, so values from the previous record stay until CalculateAverage overwrites
	/// them.
	/// </summary>
	ushort totalScore;
	ushort averageScore;
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private MicroFocus.COBOL.Program.ObjectControl _MF_control;
	/// <summary>
	/// Loaded on first use by CallStudentFileHandler and reused for every later call.
	/// </summary>
	private MicroFocus.COBOL.Program.IObjectControl studentFileHandler;
	private MicroFocus.COBOL.Program.IObjectControl outputFileHandler;
	/// <summary>
	/// Zero until _MF_MAIN has filled the working block and control blocks. _MF_CANCEL resets it,
	/// so the next _MF_MAIN redoes that setup.
	/// </summary>
	private int _MF_FIRST_TIME_1;
	/// <summary>
	/// Offset 512 plus two 216-byte control blocks gives exactly the 944 bytes allocated in the
	/// constructor.
	/// </summary>
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private byte[] _MF_WSBLOCK;
	private static readonly byte[] _MF_LITBLOCK;
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	public virtual MicroFocus.COBOL.Program.ObjectControl _MF_CONTROL
	{
		get
		{
			return _MF_control;
		}
		set
		{
			_MF_control = value;
		}
	}
	
	private void CallStudentFileHandler(int opcode)
	{
		global::MicroFocus.COBOL.Program.IObjectControl loaded = studentFileHandler;
		if (loaded == null)
		{
			studentFileHandler = global::MicroFocus.COBOL.Program.Control.Load(typeof(global::MicroFocus.COBOL.FileHandler.MFFH).TypeHandle, this);
			loaded = studentFileHandler;
		}
		global::MicroFocus.COBOL.FileHandler.MFFH fileHandler = (global::MicroFocus.COBOL.FileHandler.MFFH)loaded;
		// Bytes 68 and 69 of the control block form the two-byte opcode argument: a fixed 250,
		// then the caller's opcode. The whole 216-byte block is the second argument, and the
		// handler leaves its status in its first byte.
		_MF_WSBLOCK[512 + 68] = 250;
		_MF_WSBLOCK[512 + 69] = (byte)opcode;
		fileHandler.EXTFH(new global::MicroFocus.COBOL.Program.Reference(_MF_WSBLOCK, 512 + 68, 2), new global::MicroFocus.COBOL.Program.Reference(_MF_WSBLOCK, 512, 216));
	}
	
	private void CallOutputFileHandler(int opcode)
	{
		global::MicroFocus.COBOL.Program.IObjectControl loaded = outputFileHandler;
		if (loaded == null)
		{
			outputFileHandler = global::MicroFocus.COBOL.Program.Control.Load(typeof(global::MicroFocus.COBOL.FileHandler.MFFH).TypeHandle, this);
			loaded = outputFileHandler;
		}
		global::MicroFocus.COBOL.FileHandler.MFFH fileHandler = (global::MicroFocus.COBOL.FileHandler.MFFH)loaded;
		// Same layout as the student block, shifted to offset 728.
		_MF_WSBLOCK[728 + 68] = 250;
		_MF_WSBLOCK[728 + 69] = (byte)opcode;
		fileHandler.EXTFH(new global::MicroFocus.COBOL.Program.Reference(_MF_WSBLOCK, 728 + 68, 2), new global::MicroFocus.COBOL.Program.Reference(_MF_WSBLOCK, 728, 216));
	}
	
	[MicroFocus.COBOL.Info.DebugProcedureNameAttribute("700-CLOSE-STUDENT-FILE")]
	[MicroFocus.COBOL.Info.DebugNameIDAttribute("0000003A")]
	private void CloseStudentFile()
	{
		byte[] storage = _MF_WSBLOCK;
		// Each status byte is checked right after its own call, so a failure on the first file
		// throws before the second gets opcode 128.
		CallStudentFileHandler(128);
		if (50 < storage[512]) throw new global::MicroFocus.COBOL.Program.COBOLFileHandlingException(storage, 512);
		CallOutputFileHandler(128);
		if (50 < storage[728]) throw new global::MicroFocus.COBOL.Program.COBOLFileHandlingException(storage, 728);
	}
	
	[MicroFocus.COBOL.Info.DebugProcedureNameAttribute("700-CALCULATE-AVERAGE")]
	[MicroFocus.COBOL.Info.DebugNameIDAttribute("0000003A")]
	private void CalculateAverage()
	{
		byte[] storage = _MF_WSBLOCK;
		// Sums the four 3-digit display fields at 227, 237, 247 and 257, keeping the result below
		// 1000.
		totalScore = (ushort)(((global::MicroFocus.COBOL.Program.Display.Load32bitU(storage, 227, 3) + global::MicroFocus.COBOL.Program.Display.Load32bitU(storage, 237, 3) + global::MicroFocus.COBOL.Program.Display.Load32bitU(storage, 247, 3) + global::MicroFocus.COBOL.Program.Display.Load32bitU(storage, 257, 3)) % 1000));
		// Divides by four with half-up rounding: a total of 347 gives 3470/4 = 867, then
		// (867+5)/10 = 87. A total of 999 gives 250, above every grade range.
		averageScore = (ushort)(((uint)(totalScore * 10)/4u+5u)/10u%1000);
	}
	
	[MicroFocus.COBOL.Info.DebugProcedureNameAttribute("700-DETERMINE-GRADE")]
	[MicroFocus.COBOL.Info.DebugNameIDAttribute("0000003A")]
	private void DetermineGrade()
	{
		byte[] storage = _MF_WSBLOCK;
		// An average above 100 matches no branch, so byte 441 keeps the previous grade, or a space
		// for the first record.
		if (averageScore >= 85 &&averageScore <= 100)
			storage[441] = (byte)'A';
		if (averageScore >= 75 &&averageScore <= 84)
			storage[441] = (byte)'B';
		if (averageScore >= 65 &&averageScore <= 74)
			storage[441] = (byte)'C';
		if (averageScore >= 50 &&averageScore <= 64)
			storage[441] = (byte)'D';
		if (averageScore < 50)
			storage[441] = (byte)'F';
	}
	
	[MicroFocus.COBOL.Info.DebugProcedureNameAttribute("700-READ-STUDENT-RECORD")]
	[MicroFocus.COBOL.Info.DebugNameIDAttribute("0000003A")]
	private void ReadStudentRecord()
	{
		byte[] storage = _MF_WSBLOCK;
		CallStudentFileHandler(245);
		if (50 < storage[512]) throw new global::MicroFocus.COBOL.Program.COBOLFileHandlingException(storage, 512);
		// The else binds to the inner if. A status of 49 sets the end flag. A status below 49 only
		// counts. A status of exactly 50 does neither. Both branches add one to the 3-digit
		// counter at 414.
		if (49 >= storage[512])
		if (49 == storage[512])
		{
			storage[440] = (byte)'Y';
			global::MicroFocus.COBOL.Program.Display.Store32bitUU((uint)((global::MicroFocus.COBOL.Program.Display.Load32bitU(storage, 414, 3) + 1)), storage, 414, 3);
		}
		else
		{
			global::MicroFocus.COBOL.Program.Display.Store32bitUU((uint)((global::MicroFocus.COBOL.Program.Display.Load32bitU(storage, 414, 3) + 1)), storage, 414, 3);
		}
	}
	
	[MicroFocus.COBOL.Info.DebugProcedureNameAttribute("100-MAIN-MODULE")]
	[MicroFocus.COBOL.Info.DebugNameIDAttribute("0000003A")]
	public void _MF_MAIN()
	{
		byte[] storage = _MF_WSBLOCK;
		if (_MF_FIRST_TIME_1 == 0)
		{
			// Blanks bytes 200 through 441: the input record area, the output record area and the
			// flags.
			global::System.Array.Fill(storage, (byte)' ', 200, 242);
			SetUpFileControl(512, 200, 60, "STUDENT.DAT");
			SetUpFileControl(728, 300, 30, "OUTPUT.DAT");
			_MF_FIRST_TIME_1 = 1;
		}
		// Both start calls must succeed before the loop; a status above 50 throws, and Main's
		// finally then runs _MF_CANCEL.
		CallStudentFileHandler(0);
		if (50 < storage[512]) throw new global::MicroFocus.COBOL.Program.COBOLFileHandlingException(storage, 512);
		CallOutputFileHandler(1);
		if (50 < storage[728]) throw new global::MicroFocus.COBOL.Program.COBOLFileHandlingException(storage, 728);
		// Primed before the first read, so an empty input file ends the loop without computing
		// anything.
		storage[440] = (byte)'N';
		ReadStudentRecord();
		while (storage[440] != 'Y')
		{
			CalculateAverage();
			DetermineGrade();
			// Output record at 300: 20 bytes of the input record, then the total at 321, the
			// average at 325 and the grade at 329.
			global::System.Buffer.BlockCopy(storage, 200, storage, 300, 20);
			global::MicroFocus.COBOL.Program.Display.Store32bitUU(totalScore, storage, 321, 3);
			global::MicroFocus.COBOL.Program.Display.Store32bitUU(averageScore, storage, 325, 3);
			storage[329] = storage[441];
			CallOutputFileHandler(243);
			if (50 < storage[728]) throw new global::MicroFocus.COBOL.Program.COBOLFileHandlingException(storage, 728);
			ReadStudentRecord();
		}
		CloseStudentFile();
	}
	
	private void SetUpFileControl(int fcd, int record, int length, string name)
	{
		byte[] storage = _MF_WSBLOCK;
		// _MF_CANCEL compares this byte with 128 to decide whether to send opcode 128.
		storage[fcd + 7] = 128;
		// Record offset stored big-endian in bytes 8 and 9. For example, 200 becomes 0 and 200,
		// and 300 becomes 1 and 44. The length fits only in the single byte 11.
		storage[fcd + 8] = (byte)(record >> 8);
		storage[fcd + 9] = (byte)(record);
		storage[fcd + 11] = (byte)(length);
		// The name is space-padded to 40 ASCII bytes at offset 20.
		global::System.Text.Encoding.ASCII.GetBytes(name.PadRight(40)).CopyTo(storage, fcd + 20);
	}
	
	public void _MF_CANCEL()
	{
		if (_MF_FIRST_TIME_1 != 0)
		{
			// Skipped when setup never ran, so the handlers are not loaded just to be closed.
			if (128 > _MF_WSBLOCK[512 + 7]) CallStudentFileHandler(128);
			if (128 > _MF_WSBLOCK[728 + 7]) CallOutputFileHandler(128);
			_MF_FIRST_TIME_1 = 0;
		}
	}
	
	[System.Diagnostics.DebuggerHidden]
	public PROJECT2A()
	{
		_MF_FIRST_TIME_1 = 0;
		_MF_WSBLOCK = new byte[944];
	}
	
	public static void Main()
	{
		PROJECT2A program = new PROJECT2A();
		try
		{
			program._MF_MAIN();
		}
		finally
		{
			// Runs whether _MF_MAIN returns or throws.
			program._MF_CANCEL();
		}
	}
}
