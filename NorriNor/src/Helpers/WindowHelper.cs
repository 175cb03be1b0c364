using System;
using System.Linq;
using System.Threading.Tasks;
using FlutterSharp.Framework.Services;
using MToolKit.MVVM.Framework;
using NorriNor.EventHandlers;

namespace NorriNor.Helpers
{
    /// <summary>
    /// Starts the whiteboard's drawing engine.
    /// </summary>
    public static class WindowHelper
    {
        /// <summary>
        /// A new, not yet started task that starts flutter and then runs onStartUp.
        /// </summary>
        public static Task CreateWhiteBoardTask(IFlutterSharp flutter, Action onStartUp)
        {
            return flutter.LaunchWithTools(onStartUp);
        }

        /// <summary>
        /// Once the engine runs, what the drawing engine calls reaches the screens as "Receive"
        /// whiteboard messages.
        /// </summary>
        public static void CreateToolsUnderFlutter(IFlutterSharp flutter)
        {
            var plugin = flutter?.Container.GetExportedValues<FlutterPlugin>().FirstOrDefault(p => p.Name == "IxvovoPlugin") as IxvovoPlugin;
            if (plugin == null) return;
            plugin.FlutterCalled += (method, arguments) =>
                EventAggregator<WhiteBoardArg>.Instance.Publish(nameof(Sync_Way.Receive), new WhiteBoardArg { Type = method, Message = arguments });
        }
    }
}
