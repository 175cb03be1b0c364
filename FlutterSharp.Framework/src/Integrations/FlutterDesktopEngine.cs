/*
 * Declares one wrapper type per kind of native Flutter desktop handle, each a FlutterSafeHandle
 * subclass that passes true to its base constructor. The view controller, view and engine Ref
 * types inherit from their non-Ref types and can be used wherever those are expected. The plugin
 * registrar, messenger and texture registrar Ref types derive straight from FlutterSafeHandle, so
 * they don't convert to their non-Ref types.
 */
using System;
namespace FlutterSharp.Framework.Integrations
{
	public class FlutterDesktopViewControllerState : FlutterSafeHandle
	{
		public FlutterDesktopViewControllerState()
			: base(true)
		{
		}
	}

	public class FlutterDesktopViewControllerRef : FlutterDesktopViewControllerState
	{
	}

	public class FlutterDesktopView : FlutterSafeHandle
	{
		public FlutterDesktopView()
			: base(true)
		{
		}
	}

	public class FlutterDesktopViewRef : FlutterDesktopView
	{
	}

	public class FlutterDesktopEngine : FlutterSafeHandle
	{
		public FlutterDesktopEngine()
			: base(true)
		{
		}
	}

	public class FlutterDesktopEngineRef : FlutterDesktopEngine
	{
	}

	public class FlutterDesktopPluginRegistrar : FlutterSafeHandle
	{
		public FlutterDesktopPluginRegistrar()
			: base(true)
		{
		}
	}

	public class FlutterDesktopPluginRegistrarRef : FlutterSafeHandle
	{
		public FlutterDesktopPluginRegistrarRef()
			: base(true)
		{
		}
	}

	public class FlutterDesktopMessageResponseHandle : FlutterSafeHandle
	{
		/// <summary>
		/// Wraps a raw pointer by setting the base class's handle field directly, so an IntPtr can
		/// be passed or assigned where a response handle is expected.
		/// </summary>
		public static implicit operator FlutterDesktopMessageResponseHandle(IntPtr handle)
		{
			return new FlutterDesktopMessageResponseHandle { handle = handle };
		}

		public FlutterDesktopMessageResponseHandle()
			: base(true)
		{
		}
	}

	public class FlutterDesktopMessenger : FlutterSafeHandle
	{
		public FlutterDesktopMessenger()
			: base(true)
		{
		}
	}

	public class FlutterDesktopMessengerRef : FlutterSafeHandle
	{
		public FlutterDesktopMessengerRef()
			: base(true)
		{
		}
	}

	public class FlutterDesktopTextureRegistrar : FlutterSafeHandle
	{
		public FlutterDesktopTextureRegistrar()
			: base(true)
		{
		}
	}

	public class FlutterDesktopTextureRegistrarRef : FlutterSafeHandle
	{
		public FlutterDesktopTextureRegistrarRef()
			: base(true)
		{
		}
	}
}
