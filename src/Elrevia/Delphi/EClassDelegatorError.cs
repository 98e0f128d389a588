/*
 * Declares an exception type and a nested ClassRef descendant that acts as its class reference.
 * The single shared metaclass records the exception's type handle and builds new exceptions
 * through three CreateInstance overloads that mirror the three constructors. The static
 * constructors chain, so touching the metaclass initializes the exception type, which in turn
 * initializes Elrevia.Delphi.Units.System.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting.Messaging;
using System.Runtime.InteropServices;
using System.Web;
using Elrevia.Delphi;
using Elrevia.Delphi.Units;
namespace Elrevia.Delphi
{
	// Type declarations
	[TUnitName("Elrevia.Delphi.System")]
	public class EClassDelegatorError : Exception
	{
		public EClassDelegatorError() {
		}

		public EClassDelegatorError(string message) : base(message) {
		}

		public EClassDelegatorError(string message, Exception innerException) : base(message, innerException) {
		}

		[CLSCompliant(false)]
		[ComVisible(false)]
		public class ErrorMetaclass : ClassRef
		{
			public ErrorMetaclass() { 
				FInstanceTypeHandle = typeof(EClassDelegatorError).TypeHandle; 
			}
			public static ErrorMetaclass Instance;

			/// <summary>
			/// Instance is assigned before the outer type's class constructor is forced, so code
			/// reached through that chain already sees a non-null Instance.
			/// </summary>
			static ErrorMetaclass() {
				Instance = new ErrorMetaclass();
				RuntimeHelpers.RunClassConstructor(typeof(EClassDelegatorError).TypeHandle);
			}
			public virtual Object CreateInstance() {
				Object result = new EClassDelegatorError();
				return result;
			}
			public virtual Object CreateInstance(string message) {
				Object result = new EClassDelegatorError(message);
				return result;
			}
			public virtual Object CreateInstance(string message, Exception innerException) {
				Object result = new EClassDelegatorError(message, innerException);
				return result;
			}
		}

		static EClassDelegatorError() {
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.Units.System).TypeHandle);
		}

 	}
}
