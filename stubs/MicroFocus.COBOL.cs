// Stand-in for the Micro Focus COBOL run-time: only the members that src/PROJECT2A.cs calls.
// An FCD here is the 216-byte block the program hands in: bytes 0-1 file status, 7 open mode,
// 8-9 record area offset and 10-11 record length (binary, high byte first), 20-59 file name
// padded with spaces, 68-69 left to the program's opcode. The record area is in the same array.
namespace MicroFocus.COBOL.Info
{
	public class SettingsAttribute : System.Attribute { public SettingsAttribute(int a, int b, int c) { } }
	public class CharsetAttribute : System.Attribute { public CharsetAttribute(string name) { } }
	public class DebugIDYFileAttribute : System.Attribute { public DebugIDYFileAttribute(string path) { } }
	public class CallableAttribute : System.Attribute { }
	public class DebugProcedureNameAttribute : System.Attribute { public DebugProcedureNameAttribute(string name) { } }
	public class DebugNameIDAttribute : System.Attribute { public DebugNameIDAttribute(string id) { } }
}

namespace MicroFocus.COBOL.Program
{
	public interface IObjectControl { }
	
	public class ObjectControl { }
	
	public static class Control
	{
		public static IObjectControl Load(System.RuntimeTypeHandle type, object caller)
		{
			return (IObjectControl)System.Activator.CreateInstance(System.Type.GetTypeFromHandle(type));
		}
	}
	
	public class Reference
	{
		public readonly byte[] Data;
		public readonly int Offset;
		public Reference(byte[] data, int offset, int length)
		{
			Data = data;
			Offset = offset;
		}
	}
	
	public class COBOLFileHandlingException : System.Exception
	{
		public COBOLFileHandlingException(byte[] fcd, int offset)
			: base("COBOL file error, file status " + System.Text.Encoding.ASCII.GetString(fcd, offset, 2)) { }
	}
	
	public static class Display
	{
		public static uint Load32bitU(byte[] data, int offset, int length)
		{
			uint value = 0;
			for (int i = offset; i < offset + length; i++)
				value = value * 10 + (uint)(data[i] & 15);
			return value;
		}
		
		public static void Store32bitUU(uint value, byte[] data, int offset, int length)
		{
			for (int i = offset + length - 1; i >= offset; i--, value /= 10)
				data[i] = (byte)(48 + value % 10);
		}
	}
}

namespace MicroFocus.COBOL.FileHandler
{
	// A line sequential file handler; one instance holds one open file.
	public class MFFH : MicroFocus.COBOL.Program.IObjectControl
	{
		System.IO.StreamReader reader;
		System.IO.StreamWriter writer;
		
		public void EXTFH(MicroFocus.COBOL.Program.Reference opcode, MicroFocus.COBOL.Program.Reference fcd)
		{
			byte[] data = fcd.Data;
			int o = fcd.Offset;
			int record = data[o + 8] * 256 + data[o + 9];
			int length = data[o + 10] * 256 + data[o + 11];
			string name = System.Text.Encoding.ASCII.GetString(data, o + 20, 40).Trim();
			string status = "00";
			switch (opcode.Data[opcode.Offset + 1])
			{
				case 0:
					if (!System.IO.File.Exists(name)) { status = "35"; break; }
					reader = new System.IO.StreamReader(name);
					data[o + 7] = 0;
					break;
				case 1:
					writer = new System.IO.StreamWriter(name);
					data[o + 7] = 1;
					break;
				case 245:
					string line = reader.ReadLine();
					if (line == null) status = "10";
					else System.Text.Encoding.ASCII.GetBytes(line.PadRight(length).Substring(0, length)).CopyTo(data, record);
					break;
				case 243:
					writer.WriteLine(System.Text.Encoding.ASCII.GetString(data, record, length).TrimEnd());
					break;
				case 128:
					reader?.Dispose();
					writer?.Dispose();
					reader = null;
					writer = null;
					data[o + 7] = 128;
					break;
			}
			data[o] = (byte)status[0];
			data[o + 1] = (byte)status[1];
		}
	}
}
