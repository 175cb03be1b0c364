using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using NorriNor.Tests.IxbeTor;
using UpdateLib;
using Xunit;

namespace NorriNor.Tests.UpdateLib
{
    public class UpdateHelperTests
    {
        private static string NewFolder()
        {
            var dir = Path.Combine(Path.GetTempPath(), "norrinor-update-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void CheckUpdateStatusAsksTheUrlFromUpdateSetting_AndSaysWhetherTheServerAnswered()
        {
            string reply = "{\"ver\":\"2.0.0\"}";
            using var server = new LocalHttpServer(request => (200, reply));
            var dir = NewFolder();
            File.WriteAllText(dir + UpdateHelper.UpdateSettingPath,
                "<UpdateSetting><UpdateUrl>" + server.Address + "/upgrade?app=pc</UpdateUrl><Scope>2</Scope></UpdateSetting>");

            Assert.True(UpdateHelper.CheckUpdateStatus(null, "pc", "IxvoVo", "1.2.3", dir));
            Assert.Equal("/upgrade?app=pc&ver=1.2.3&scope=2", server.Requests.Last());

            reply = "";
            Assert.False(UpdateHelper.CheckUpdateStatus(null, "pc", "IxvoVo", "1.2.3", dir));
        }

        [Fact]
        public void RunUpdateAppCopiesTheFilesItListsIntoTheUpdateFolder()
        {
            using var server = new LocalHttpServer(request => (200, "{\"ver\":\"2.0.0\"}"));
            var dir = NewFolder();
            string setting = "<UpdateSetting><UpdateUrl>" + server.Address + "/upgrade?app=pc</UpdateUrl><Scope>2</Scope></UpdateSetting>";
            File.WriteAllText(dir + UpdateHelper.UpdateSettingPath, setting);
            File.WriteAllText(Path.Combine(dir, "UpdateSetting.xml"), setting);
            File.WriteAllText(Path.Combine(dir, "Update.exe"), "");
            // The libraries as a build puts them beside the program.
            var libraries = new[] { "MToolKit.MVVM.dll", "Newtonsoft.Json.dll", "System.Windows.Interactivity.dll", "UpdateLib.dll" };
            foreach (var dll in libraries)
                File.Copy(Path.Combine(AppContext.BaseDirectory, dll), Path.Combine(dir, dll));
            Assert.True(UpdateHelper.CheckUpdateStatus(null, "pc", "IxvoVo", "1.2.3", dir));

            // The empty Update.exe here is no program: only starting it fails.
            Record.Exception(() => UpdateHelper.RunUpdateApp("en-us"));

            Assert.Equal(libraries.Append("Update.exe").Append("UpdateSetting.xml").OrderBy(n => n),
                Directory.GetFiles(Path.Combine(dir, "update")).Select(Path.GetFileName).OrderBy(n => n));
        }

        [Fact]
        public async Task DownLoadFileWritesTheFileAndReportsProgressAndCompletion()
        {
            string package = new string('x', 100000);
            using var server = new LocalHttpServer(request => (200, package));
            var target = Path.Combine(NewFolder(), "update.zip");
            var progress = new List<int>();
            var done = new TaskCompletionSource<string>();
            HttpHelper.OnProgressChanged onProgress = (s, e) => { lock (progress) progress.Add(e.CurrentValue); };
            HttpHelper.OnDownloadComplate onDone = (s, e) => done.TrySetResult(e.UpdatePackPath);
            HttpHelper.ProgressChanged += onProgress;
            HttpHelper.DownloadComplate += onDone;
            try
            {
                HttpHelper.DownLoadFile(server.Address + "/update.zip", target);

                Assert.Same(done.Task, await Task.WhenAny(done.Task, Task.Delay(10000)));
                Assert.Equal(target, done.Task.Result);
                Assert.Equal(package, File.ReadAllText(target));
                lock (progress) Assert.Equal(100, progress.Max());
            }
            finally
            {
                HttpHelper.ProgressChanged -= onProgress;
                HttpHelper.DownloadComplate -= onDone;
            }
        }

        [Fact]
        public async Task AFailedDownloadIsReportedWithNoPath()
        {
            using var server = new LocalHttpServer(request => (404, ""));
            var target = Path.Combine(NewFolder(), "update.zip");
            var done = new TaskCompletionSource<string>();
            HttpHelper.OnDownloadComplate onDone = (s, e) => done.TrySetResult(e.UpdatePackPath);
            HttpHelper.DownloadComplate += onDone;
            try
            {
                HttpHelper.DownLoadFile(server.Address + "/update.zip", target);

                Assert.Same(done.Task, await Task.WhenAny(done.Task, Task.Delay(10000)));
                Assert.Null(done.Task.Result);
                Assert.False(File.Exists(target));
            }
            finally
            {
                HttpHelper.DownloadComplate -= onDone;
            }
        }
    }
}
