using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.Json;
using FlutterSharp.Framework.Integrations;

namespace FlutterSharp.Framework.Services
{
    /// <summary>
    /// The whiteboard's channel between the app and its Flutter view: method calls both ways on
    /// the channel "IxvovoPlugin", in Flutter's JSON method codec ({"method": ..., "args": ...}).
    /// </summary>
    public class IxvovoPlugin : FlutterPlugin
    {
        private const string Channel = "IxvovoPlugin";
        private static readonly byte[] EmptyReply = Encoding.UTF8.GetBytes("[null]");

        /// <summary>
        /// Kept in a field so that the collector leaves it alive while the engine holds it.
        /// </summary>
        private FlutterWindowsApi.FlutterDesktopMessageCallback messageCallback;

        /// <summary>
        /// Raised on the engine's (UI) thread for each method that Flutter calls, with the
        /// method's name and its argument: a bool, number, string or null, or a list or map as
        /// its JSON text.
        /// </summary>
        public event Action<string, object> FlutterCalled;

        /// <summary>
        /// Calls method on the Flutter side; does nothing while no engine runs.
        /// </summary>
        public void CallFlutter(string method, object arguments)
        {
            if (Messenger == null)
                return;
            byte[] message = EncodeMethodCall(method, arguments);
            FlutterWindowsApi.FlutterDesktopMessengerSend(Messenger, Channel, message, (UIntPtr)message.Length);
        }

        protected override void OnRegistered()
        {
            messageCallback = OnMessage;
            FlutterWindowsApi.FlutterDesktopMessengerSetCallback(Messenger, Channel, messageCallback, IntPtr.Zero);
        }

        protected override void OnUnregistering()
        {
            FlutterWindowsApi.FlutterDesktopMessengerSetCallback(Messenger, Channel, null, IntPtr.Zero);
        }

        private void OnMessage(IntPtr messenger, IntPtr messagePointer, IntPtr userData)
        {
            var message = Marshal.PtrToStructure<FlutterWindowsApi.FlutterDesktopMessage>(messagePointer);
            var data = new byte[(int)message.message_size];
            Marshal.Copy(message.message, data, 0, data.Length);
            // Flutter waits for exactly one reply to each call; it is sent before the call is
            // handed on.
            if (message.response_handle != IntPtr.Zero)
                FlutterWindowsApi.FlutterDesktopMessengerSendResponse(Messenger, message.response_handle, EmptyReply, (UIntPtr)EmptyReply.Length);
            var call = DecodeMethodCall(data);
            FlutterCalled?.Invoke(call.Method, call.Arguments);
        }

        internal static byte[] EncodeMethodCall(string method, object arguments)
        {
            return JsonSerializer.SerializeToUtf8Bytes(new Dictionary<string, object> { ["method"] = method, ["args"] = arguments });
        }

        internal static (string Method, object Arguments) DecodeMethodCall(byte[] data)
        {
            using (JsonDocument document = JsonDocument.Parse(data))
            {
                JsonElement root = document.RootElement;
                object arguments = root.TryGetProperty("args", out JsonElement args) ? ToValue(args) : null;
                return (root.GetProperty("method").GetString(), arguments);
            }
        }

        private static object ToValue(JsonElement value)
        {
            switch (value.ValueKind)
            {
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                case JsonValueKind.String:
                    return value.GetString();
                case JsonValueKind.Number:
                    return value.TryGetInt64(out long number) ? number : (object)value.GetDouble();
                case JsonValueKind.Null:
                case JsonValueKind.Undefined:
                    return null;
                default:
                    return value.GetRawText();
            }
        }
    }
}
