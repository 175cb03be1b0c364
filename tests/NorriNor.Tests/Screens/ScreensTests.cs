using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using FlutterSharp.Framework.Services;
using NorriNor.Helpers;
using NorriNor.Services;
using NorriNor.ViewModels.WhiteBoard;
using Xunit;
using FlutterSharpEngine = FlutterSharp.Framework.FlutterSharp;

namespace NorriNor.Tests.Screens
{
    /// <summary>
    /// The screens' jobs below their windows: the call history the join, share and call screens
    /// list, and the whiteboard tool bar following its engine. The screens' other services (login,
    /// registration, booking, past meetings...) set WPF values (Visibility, the locator in
    /// Application's resources) on every path, so they cannot run here.
    /// </summary>
    [Collection("XmppBus")]
    public class ScreensTests : IDisposable
    {
        private const string Server = "http://127.0.0.1";
        private readonly string user = "7" + Guid.NewGuid().ToString("N").Substring(0, 9);

        public void Dispose()
        {
            // The history file of the test's user (the path the service builds).
            string path = PathHelper.GetApplicationDataPath() + "\\IxvoVoData\\" + user + "\\127.0.0.1\\UserCallRecord.data";
            if (File.Exists(path)) File.Delete(path);
        }

        [Fact]
        public void TheHistoryListsEachNumberOnceNewestFirst_KeptPerUserOnDisk()
        {
            CallRecordDPLService.ReadCallRead(user, Server);
            CallRecordDPLService.SaveCallRecord("Conference", "Team", "8001", Server);
            CallRecordDPLService.SaveCallRecord("Conference", "Other", "8002", Server);
            CallRecordDPLService.SaveCallRecord("VideoCall", "Bob", "1002", Server);
            CallRecordDPLService.SaveCallRecord("Conference", "Team room", "8001", Server);

            Assert.Equal(new[] { "8001", "8002" }, CallRecordDPLService.GetRecordsByType("Conference").Select(r => r.Number));
            Assert.Equal("Team room", CallRecordDPLService.GetLastRecord("Conference").Name);
            // The join screen trims the numbers it lists; the service's own history stays as saved.
            CallRecordDPLService.GetRecordsByType("Conference").ForEach(r => r.Number = "x");
            Assert.Equal("8001", CallRecordDPLService.GetLastRecord("Conference").Number);

            // Signed out and in again: the history comes back from the file.
            CallRecordDPLService.ClearLastRecord("");
            Assert.Null(CallRecordDPLService.GetLastRecord("Conference"));
            CallRecordDPLService.ReadCallRead(user, Server);
            Assert.Equal(new[] { "8001", "8002" }, CallRecordDPLService.GetRecordsByType("Conference").Select(r => r.Number));

            // Clearing the rooms' history leaves the calls'.
            CallRecordDPLService.DeleteCallRecord(user, Server, "Conference");
            CallRecordDPLService.ReadCallRead(user, Server);
            Assert.Empty(CallRecordDPLService.GetRecordsByType("Conference"));
            Assert.Equal("Bob", CallRecordDPLService.GetLastRecord("VideoCall").Name);
        }

        [Fact]
        public void TheEnginesUndoRedoAndClearReportsChangeTheOpenToolBar()
        {
            // A started engine (its surface is WPF, so it is not built here) with its plug-in,
            // which WindowHelper joins to the app's bus once the engine runs.
            var plugin = new IxvovoPlugin();
            var container = new CompositionContainer();
            container.ComposeExportedValue<FlutterPlugin>(plugin);
            var engine = (FlutterSharpEngine)RuntimeHelpers.GetUninitializedObject(typeof(FlutterSharpEngine));
            typeof(FlutterSharpEngine).GetField("<Container>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(engine, container);
            WindowHelper.CreateToolsUnderFlutter(engine);
            var flutterCalls = (Action<string, object>)typeof(IxvovoPlugin).GetField("FlutterCalled", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(plugin);

            var bar = new WhiteBoardBarViewModel(true, true, false, false, false, false);
            var changed = new List<string>();
            bar.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            // A stroke drawn, then undone.
            flutterCalls("UndoEnable", true);
            flutterCalls("ClearEnable", true);
            flutterCalls("RedoEnable", true);
            flutterCalls("UndoEnable", false);

            Assert.False(bar.UndoEnable);
            Assert.True(bar.RedoEnable);
            Assert.True(bar.ClearEnable);
            Assert.Equal(new[] { "UndoEnable", "ClearEnable", "RedoEnable", "UndoEnable" }, changed);
        }
    }
}
