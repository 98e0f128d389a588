/*
 * Opens and closes text files for the Text record through ITextDeviceFactory. Open attaches a
 * StreamReader or StreamWriter to t's file name and records the new mode, and Close releases
 * whichever stream is attached and marks t closed. The four fm constants hold the mode values both
 * methods compare against. A nested ClassRef descendant supplies one shared Instance and a
 * CreateInstance factory, and the remaining methods forward to TObjectHelper.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting.Messaging;
using System.Runtime.InteropServices;
using System.Web;
using Elrevia.Delphi;
using Elrevia.Delphi.Units;
namespace Elrevia.Delphi
{
	// Type declarations
	internal class TextFileDevice : ITextDeviceFactory
	{
		public int Open(Elrevia.Delphi.Units.System.Text t, ushort Mode)
		{
			int result = 0;
			// Acts only when t's current mode lies in the fmInput..fmInOut range, which covers
			// three values because those constants are consecutive; any other current mode returns
			// 0 with t untouched.
			if (((t.Mode) >= (fmInput)) && ((t.Mode) <= (fmInOut)))
				{
				if ((Mode) == (fmInput))
					{
					// The true argument lets a byte order mark in the file override AnsiEncoding.
					t.Reader = new System.IO.StreamReader(t.Filename, Elrevia.Delphi.Units.System.AnsiEncoding, true);
					t.Writer = null;
					}
				else if (((Mode) & (fmOutput)) == (fmOutput))
					{
					// Reached for both fmOutput and fmInOut, since 55219 & 55218 equals 55218;
					// append is true only for fmInOut, so fmOutput truncates the file. A mode that
					// matches neither branch leaves both streams as they were.
					t.Writer = new System.IO.StreamWriter(t.Filename, (Mode) == (fmInOut));
					t.Reader = null;
					}
				// result is 0 on every path above, so the requested mode is stored whenever the
				// range check passed; an exception from a stream constructor leaves t.Mode
				// unchanged.
				if ((result) == (0))
					{
					t.Mode = Mode;
					}
				}
			return result;
		}

		public int Close(Elrevia.Delphi.Units.System.Text t)
		{
			// Closing the reader's BaseStream needs Reader to be a StreamReader, or the cast
			// throws; both fields are cleared afterwards even when they were already null.
			if ((t.Reader) != null)
				((System.IO.StreamReader)t.Reader).BaseStream.Close();
			if ((t.Writer) != null)
				t.Writer.Close();
			t.Reader = null;
			t.Writer = null;
			t.Mode = fmClosed;
			return 0;
		}

		[ComVisible(false)]
		[CLSCompliant(false)]
		public class TextFileDeviceClass : ClassRef
		{
			public TextFileDeviceClass() { 
				FInstanceTypeHandle = typeof(TextFileDevice).TypeHandle; 
			}
			public static TextFileDeviceClass Instance;

			static TextFileDeviceClass() {
				Instance = new TextFileDeviceClass();
				RuntimeHelpers.RunClassConstructor(typeof(TextFileDevice).TypeHandle);
			}
			public virtual Object CreateInstance() {
				Object result = new TextFileDevice();
				return result;
			}
		}

		[return : Elrevia.Delphi.TAliasType(typeof(Elrevia.Delphi.ClassRef))]
		public ClassRef ClassType()
		{
			return TObjectHelper.ClassType(this);
		}

		[Elrevia.Delphi.TMethodAttribute(Elrevia.Delphi.MethodFlags.Static)]
		public static string ClassName(TextFileDevice.TextFileDeviceClass Self)
		{
			return TObjectHelper.ClassName(Self);
		}

		[Elrevia.Delphi.TMethodAttribute(Elrevia.Delphi.MethodFlags.Static)]
		public static bool ClassNameIs(TextFileDevice.TextFileDeviceClass Self, [In] string Name)
		{
			return TObjectHelper.ClassNameIs(Self,Name);
		}

		[Elrevia.Delphi.TMethodAttribute(Elrevia.Delphi.MethodFlags.Static)]
		[return : Elrevia.Delphi.TAliasType(typeof(Elrevia.Delphi.ClassRef))]
		public static ClassRef ClassParent(TextFileDevice.TextFileDeviceClass Self)
		{
			return TObjectHelper.ClassParent(Self);
		}

		[Elrevia.Delphi.TMethodAttribute(Elrevia.Delphi.MethodFlags.Static)]
		public static System.Type ClassInfo(TextFileDevice.TextFileDeviceClass Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}

		[Elrevia.Delphi.TMethodAttribute(Elrevia.Delphi.MethodFlags.Static)]
		public static bool InheritsFrom(TextFileDevice.TextFileDeviceClass Self, ClassRef AClass)
		{
			return TObjectHelper.InheritsFrom(Self,AClass);
		}

		[Elrevia.Delphi.TMethodAttribute(Elrevia.Delphi.MethodFlags.Static)]
		public static System.Reflection.MemberInfo MethodAddress(TextFileDevice.TextFileDeviceClass Self, [In] string AName)
		{
			return TObjectHelper.MethodAddress(Self,AName);
		}

		[Elrevia.Delphi.TMethodAttribute(Elrevia.Delphi.MethodFlags.Static)]
		public static string MethodName(TextFileDevice.TextFileDeviceClass Self, System.Reflection.MemberInfo ACode)
		{
			return TObjectHelper.MethodName(Self,ACode);
		}

		public object FieldAddress([In] string AName)
		{
			return TObjectHelper.FieldAddress(this, AName);
		}

		public void Dispatch(ref object Message)
		{
			TObjectHelper.Dispatch(this, ref Message);
		}

		public void Free()
		{
			TObjectHelper.Free(this);
		}

		internal const ushort fmClosed = 55216;

		internal const ushort fmInput = 55217;

		internal const ushort fmOutput = 55218;

		internal const ushort fmInOut = 55219;

		static TextFileDevice() {
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.Units.System).TypeHandle);
		}

 	}
}
