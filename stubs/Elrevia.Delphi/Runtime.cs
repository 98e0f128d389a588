// Stand-in for the Elrevia.Delphi runtime, the compiler maker's library, which can't be had.
// It holds only the members the project's code calls, each doing its work with .NET reflection
// and streams.
using System;
using System.Reflection;

namespace Elrevia.Delphi
{
	/// <summary>Names the Delphi unit a class was declared in.</summary>
	[AttributeUsage(AttributeTargets.All)]
	public sealed class TUnitNameAttribute : Attribute
	{
		public readonly string UnitName;

		public TUnitNameAttribute(string unitName)
		{
			UnitName = unitName;
		}
	}

	/// <summary>Marks a value as standing for the Delphi alias type it names.</summary>
	[AttributeUsage(AttributeTargets.All)]
	public sealed class TAliasTypeAttribute : Attribute
	{
		public readonly Type AliasType;

		public TAliasTypeAttribute(Type aliasType)
		{
			AliasType = aliasType;
		}
	}

	public enum MethodFlags
	{
		Static = 1
	}

	/// <summary>Marks a static method that Delphi declared as a class method.</summary>
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class TMethodAttribute : Attribute
	{
		public readonly MethodFlags Flags;

		public TMethodAttribute(MethodFlags flags)
		{
			Flags = flags;
		}
	}

	/// <summary>
	/// A metaclass: one instance per class, in the nested class's static Instance field, naming the
	/// class it stands for in FInstanceTypeHandle.
	/// </summary>
	public abstract class ClassRef
	{
		protected RuntimeTypeHandle FInstanceTypeHandle;

		internal Type InstanceType
		{
			get { return Type.GetTypeFromHandle(FInstanceTypeHandle); }
		}
	}

	/// <summary>The methods every Delphi class has, worked out from the class's metaclass.</summary>
	public static class TObjectHelper
	{
		const BindingFlags AllMembers = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.IgnoreCase;

		/// <summary>The metaclass nested in the type, or in its nearest ancestor that has one.</summary>
		static ClassRef MetaclassOf(Type type)
		{
			for (; type != null; type = type.BaseType)
				foreach (Type nested in type.GetNestedTypes())
					if (nested.IsSubclassOf(typeof(ClassRef)))
						return (ClassRef)nested.GetField("Instance").GetValue(null);
			return null;
		}

		public static ClassRef ClassType(object Self)
		{
			return MetaclassOf(Self.GetType());
		}

		public static string ClassName(ClassRef Self)
		{
			return Self.InstanceType.Name;
		}

		public static bool ClassNameIs(ClassRef Self, string Name)
		{
			return string.Equals(ClassName(Self), Name, StringComparison.OrdinalIgnoreCase);
		}

		public static ClassRef ClassParent(ClassRef Self)
		{
			return MetaclassOf(Self.InstanceType.BaseType);
		}

		public static Type ClassInfo(ClassRef Self)
		{
			return Self.InstanceType;
		}

		public static bool InheritsFrom(ClassRef Self, ClassRef AClass)
		{
			return AClass != null && AClass.InstanceType.IsAssignableFrom(Self.InstanceType);
		}

		public static MemberInfo MethodAddress(ClassRef Self, string AName)
		{
			return Self.InstanceType.GetMethod(AName, AllMembers);
		}

		public static string MethodName(ClassRef Self, MemberInfo ACode)
		{
			return ACode != null && ACode.DeclaringType.IsAssignableFrom(Self.InstanceType) ? ACode.Name : "";
		}

		/// <summary>The field's value, or null where the class has no field of that name.</summary>
		public static object FieldAddress(object Self, string AName)
		{
			FieldInfo field = Self.GetType().GetField(AName, AllMembers);
			return field == null ? null : field.GetValue(Self);
		}

		/// <summary>Hands the message to the object's DefaultHandler, where it has one.</summary>
		public static void Dispatch(object Self, ref object Message)
		{
			MethodInfo handler = Self.GetType().GetMethod("DefaultHandler", AllMembers, null, new Type[] { typeof(object).MakeByRefType() }, null);
			if (handler == null)
				return;
			object[] args = { Message };
			handler.Invoke(Self, args);
			Message = args[0];
		}

		public static void Free(object Self)
		{
			IDisposable disposable = Self as IDisposable;
			if (disposable != null)
				disposable.Dispose();
		}
	}

	/// <summary>Opens and closes the streams behind a text file record.</summary>
	public interface ITextDeviceFactory
	{
		int Open(Elrevia.Delphi.Units.System.Text t, ushort Mode);

		int Close(Elrevia.Delphi.Units.System.Text t);
	}

	public class ERuntimeError : Exception
	{
		public ERuntimeError()
		{
		}

		public ERuntimeError(string message) : base(message)
		{
		}

		public ERuntimeError(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}

namespace Elrevia.Delphi.Units
{
	/// <summary>The System unit: the text file record, the ANSI encoding and string comparison.</summary>
	public static class System
	{
		/// <summary>A text file record: its name, its mode and the reader or writer open on it.</summary>
		public class Text
		{
			public string Filename;
			public ushort Mode;
			public global::System.IO.TextReader Reader;
			public global::System.IO.TextWriter Writer;
		}

		/// <summary>The machine's ANSI code page.</summary>
		public static readonly global::System.Text.Encoding AnsiEncoding = global::System.Text.Encoding.Default;

		/// <summary>Compares two strings ordinally, a null counting as ""; 0 when they are equal.</summary>
		public static int CompareStrings(string left, string right)
		{
			return string.CompareOrdinal(left ?? "", right ?? "");
		}
	}
}
