/*
 * Defines two ASP.NET page classes, a master page and a content page, that follow one pattern.
 * OnInit hooks an empty Page_Load handler onto Load before running the base initialization, and a
 * nested ClassRef descendant exposes a shared Instance plus a CreateInstance factory. Each type's
 * static constructor forces the class constructor of a companion Units type, which for the master
 * page is an empty static class.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting.Messaging;
using System.Runtime.InteropServices;
using System.Web;
using System.Web.UI;
using Elrevia.Delphi;
using Elrevia.Delphi.Units;
namespace MasterPage1
{
	// Type declarations
	[TUnitName("MasterPage1")]
	public class TMasterPage1 : MasterPage
	{
		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MasterPageOneClass : ClassRef
		{
			public MasterPageOneClass() { 
				FInstanceTypeHandle = typeof(TMasterPage1).TypeHandle; 
			}
			public static MasterPageOneClass Instance;

			static MasterPageOneClass() {
				Instance = new MasterPageOneClass();
				RuntimeHelpers.RunClassConstructor(typeof(TMasterPage1).TypeHandle);
			}
			public virtual Object CreateInstance() {
				Object result = new TMasterPage1();
				return result;
			}
		}

		private void InitializeComponent()
		{
				this.Load += new EventHandler(Page_Load);
		}

		private void Page_Load(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// The handler is attached before base.OnInit so it is in place ahead of the Load phase;
		/// each call adds one more subscription.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
				InitializeComponent();
				base.OnInit(e);
		}
		public int PageIndex;

		static TMasterPage1() {
			RuntimeHelpers.RunClassConstructor(typeof(MasterPage1.Units.MasterPage1).TypeHandle);
		}

 	}

	namespace Units
	{
		public static class MasterPage1
		{
		}
	}
}
namespace Default
{
	// Type declarations
	[TUnitName("Default")]
	public class TDefault : Page
	{
		[CLSCompliant(false)]
		[ComVisible(false)]
		public class DefaultPageClass : ClassRef
		{
			public DefaultPageClass() { 
				FInstanceTypeHandle = typeof(TDefault).TypeHandle; 
			}
			public static DefaultPageClass Instance;

			static DefaultPageClass() {
				Instance = new DefaultPageClass();
				RuntimeHelpers.RunClassConstructor(typeof(TDefault).TypeHandle);
			}
			public virtual Object CreateInstance() {
				Object result = new TDefault();
				return result;
			}
		}

		private void InitializeComponent()
		{
				this.Load += new EventHandler(Page_Load);
		}

		private void Page_Load(object sender, EventArgs e)
		{
		}

		protected override void OnInit(EventArgs e)
		{
				InitializeComponent();
				base.OnInit(e);
		}

		/// <summary>
		/// Touching TDefault first runs the class constructor of Default.Units.Default.
		/// </summary>
		static TDefault() {
			RuntimeHelpers.RunClassConstructor(typeof(Default.Units.Default).TypeHandle);
		}

 	}
}
