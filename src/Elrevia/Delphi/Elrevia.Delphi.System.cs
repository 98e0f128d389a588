/*
 * Declares three exception types that derive from ERuntimeError, each passing its message and
 * inner exception to the base constructors. It also declares FileTextDevice, which opens and
 * closes a Text record's .NET reader or writer. Open picks the stream from the requested Mode and
 * stores that Mode on the record. Close releases both streams and marks the record closed.
 */
namespace Elrevia.Delphi
{
	using System;
	using System.IO;
	using Text = Elrevia.Delphi.Units.System.Text;
	
	
	[TUnitName("Elrevia.Delphi.System")]
	public class EEndOfFile : ERuntimeError
	{
		
		public EEndOfFile()
		{
		}
		
		public EEndOfFile(string message) : 
				base(message)
		{
		}
		
		public EEndOfFile(string message, Exception innerException) : 
				base(message, innerException)
		{
		}
	}
	
	[TUnitName("Elrevia.Delphi.System")]
	public class EDiskFull : ERuntimeError
	{
		
		public EDiskFull()
		{
		}
		
		public EDiskFull(string message) : 
				base(message)
		{
		}
		
		public EDiskFull(string message, Exception innerException) : 
				base(message, innerException)
		{
		}
	}
	
	[TUnitName("Elrevia.Delphi.System")]
	public class EInvalidInput : ERuntimeError
	{
		
		public EInvalidInput()
		{
		}
		
		public EInvalidInput(string message) : 
				base(message)
		{
		}
		
		public EInvalidInput(string message, Exception innerException) : 
				base(message, innerException)
		{
		}
	}
	
	internal class FileTextDevice : ITextDeviceFactory
	{
		public int Open(Text t, ushort Mode) { int result = 0;
			// The unsigned subtraction wraps any Mode below fmInput to a large number, so only a
			// current Mode from fmInput to fmInput+2 passes.
			if ((ushort)(t.Mode - TextFileDevice.fmInput) <= 2) {
				if (Mode == TextFileDevice.fmInput) {
					// A byte order mark at the start of the file overrides AnsiEncoding.
					t.Reader = new StreamReader(t.Filename, Elrevia.Delphi.Units.System.AnsiEncoding, true);
					t.Writer = null;
				}
				else if ((Mode & TextFileDevice.fmOutput) == TextFileDevice.fmOutput) {
					// When Mode is fmInOut, the file is appended to instead of overwritten.
					t.Writer = new StreamWriter(t.Filename, Mode == TextFileDevice.fmInOut);
					t.Reader = null;
				}
				if (result == 0) {
					t.Mode = Mode;
				}
			}
			return result;
		}
		
		public int Close(Text t) {
			if (t.Reader != null) {
				((StreamReader)t.Reader).BaseStream.Close();
			}
			if (t.Writer != null) {
				t.Writer.Close();
			}
			// Both are cleared and Mode is set to fmClosed so that a later Open test sees the device
			// as closed.
			t.Reader = null;
			t.Writer = null;
			t.Mode = TextFileDevice.fmClosed;
			return 0;
		}
		
		public FileTextDevice()
		{
		}
	}
}
