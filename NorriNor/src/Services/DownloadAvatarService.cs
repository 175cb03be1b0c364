/*
 * Downloads avatar images by id into an "ixvoVoPic" folder under the user's application-data
 * directory and returns the id once the file exists locally, or null if it cannot be fetched.
 * Concurrent requests for the same id share one in-flight task kept in a static dictionary, and
 * each task removes its own entry when it finishes. File writes pass through a single-slot
 * semaphore, so only one write runs at a time.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using NorriNor.Consts;
using MToolkit.Log;

namespace NorriNor.Services
{
    public class DownloadAvatarService
    {
        private static readonly HttpClient _httpClient = new HttpClient();
        private static readonly ConcurrentDictionary<string, Task<string>> _downloadTasks = new ConcurrentDictionary<string, Task<string>>();

        public static async Task<string> DownloadImageAsync(string AvatarId)
        {
            if (string.IsNullOrEmpty(AvatarId)) return null;

            var path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            var folder = Path.GetFullPath(Path.Combine(path, "ixvoVoPic"));
            // Only the text after the last "/" names the file, so "a/b/c.png" becomes c.png; with
            // no slash, LastIndexOf gives -1 and the whole id is used.
            var fullpath = Path.GetFullPath(Path.Combine(folder, AvatarId.Substring(AvatarId.LastIndexOf("/") + 1)));
            var folderPrefix = folder.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // Rejects any id whose resolved path lands outside the folder; the trailing separator
            // stops a sibling folder sharing the same prefix from matching.
            if (!fullpath.StartsWith(folderPrefix, StringComparison.OrdinalIgnoreCase))
            {
                LogHelper.LogError($"Invalid HeadImage id: {AvatarId}");
                return null;
            }
            if (File.Exists(fullpath)) return AvatarId;

            // Later callers for the same id await the stored task instead of starting another
            // download.
            return await _downloadTasks.GetOrAdd(AvatarId, async id =>
            {
                try
                {
                    var url = CommonKey.GetIconAddress + "/" + id;
                    var retries = 0;
                    while (retries < 4)
                    {
                        try
                        {
                            var response = await _httpClient.GetAsync(url);
                            if (response.IsSuccessStatusCode)
                            {
                                var imageBytes = await response.Content.ReadAsByteArrayAsync();
                                await WriteAllBytesAsync(fullpath, imageBytes);
                                return AvatarId;
                            }

                            // A failed status is logged only on the fourth and final attempt.
                            if (retries == 3)
                                LogHelper.LogError($"Failed to download HeadImage. Status code: {response.StatusCode} | url: {url}");
                        }
                        catch (Exception e)
                        {
                            LogHelper.LogError($"Download HeadImage Error: {e.Message}");
                        }

                        retries++;
                        // Waits 700 ms between attempts, but not after the last one.
                        if (retries < 4)
                        {
                            await Task.Delay(700);
                        }
                    }
                }
                catch (Exception e)
                {
                    LogHelper.LogError($"Download HeadImage Error: {e.Message}");
                }
                finally
                {
                    Task<string> dummy;
                    // Removing the entry lets a later call try again after a failure.
                    _downloadTasks.TryRemove(id, out dummy);
                }
                return null;
            });
        }

        private static readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1, 1);

        private static async Task WriteAllBytesAsync(string fullpath, byte[] bytes)
        {
            // A single slot means writes for different ids still run one after another.
            await _semaphore.WaitAsync();
            try
            {
                var directory = Path.GetDirectoryName(fullpath);
                if (!Directory.Exists(directory))
                    Directory.CreateDirectory(directory);

                using (var fs = new FileStream(fullpath, FileMode.Create, FileAccess.Write, FileShare.None, 4096, true))
                {
                    await fs.WriteAsync(bytes, 0, bytes.Length);
                }
            }
            finally
            {
                _semaphore.Release();
            }
        }
    }
}
