/*
 * Supplies image sources for a file list. An empty path yields a copy of the MainDefalutPic
 * application resource; any other path is registered in static caches and answered from them. On
 * the first request for a path, a placeholder copy of the default picture is stored and returned,
 * and this instance's BackgroundWorker is started. Later calls return a fresh WriteableBitmap
 * copied from whatever the cache holds. The static dictionaries are shared by every converter
 * instance until ClearIcon empties them.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.ComponentModel;

namespace NorriNor.Converters
{
    public class FileToIconConverter : IMultiValueConverter
    {
        #region 资源

        // 线程加载图片时防止界面与数据不匹配问题 key path value Resourse
        private static Dictionary<string, ImageSource> threadResourseDic = new Dictionary<string, ImageSource>();  //当文件被删除后，不能修改为remove path，因为有可能这个文件不能及时删除。
        /// <summary>
        /// Maps each path to the first file model seen for it; later calls with the same path keep
        /// that first model.
        /// </summary>
        private static Dictionary<string, object> iconDic = new Dictionary<string, object>();

        // 加载图片使用容器
        private BackgroundWorker loadImageThread;
        // 线程任务键值集合
        private List<string> threadResourseFileList = new List<string>();
        #endregion
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The binding must supply at least two values: the path at index 0 and the file model
            // at index 1; a null model yields null, so no image is shown.
            string path = values[0] as string;
            object fileModel = values[1];
            if (fileModel == null)
                return null;

            //根据路径获取文件图标
            if (string.IsNullOrEmpty(path))
            {
                object defaultSource = Application.Current.FindResource("MainDefalutPic");
                // Wrapping the resource in a new WriteableBitmap gives each caller its own bitmap
                // instead of the shared resource object.
                WriteableBitmap defaultImageSource = new WriteableBitmap(defaultSource as BitmapSource);
                return defaultImageSource;
            }

            // 将文件添加到线程列表
            AddValueToIconDir(path, fileModel);
            // 从线程缓存中读取文件真实缩略图
            ImageSource fileImageSource = GetWriteableBitmap(path, fileModel);
            return fileImageSource;
        }

        private void AddValueToIconDir(string path, object fileModel)
        {
            lock (iconDic)
            {
                // Repeated paths are skipped, so Add never throws on a duplicate key.
                if (!iconDic.ContainsKey(path))
                {
                    iconDic.Add(path, fileModel);
                }
            }
        }

        /// <summary>
        /// Returns a copy of the cached image for a path, or seeds the cache with the default
        /// picture the first time the path is seen and then starts the worker.
        /// </summary>
        private ImageSource GetWriteableBitmap(string path, object fileModel)
        {
            WriteableBitmap wb;
            //从线程缓存中读取文件真实缩略图
            if (!threadResourseDic.ContainsKey(path))
            {
                object defaultSource = Application.Current.FindResource("MainDefalutPic");
                ImageSource fileImageSource = new WriteableBitmap(defaultSource as BitmapSource);
                // The dictionary and the pending-path list are updated under the same lock, so
                // each path added to one is also added to the other.
                lock (threadResourseFileList)
                {
                    threadResourseDic.Add(path, fileImageSource);
                    threadResourseFileList.Add(path);
                }
                // 开始其实真实图片的线程
                StartBackgroundWorker();
                return fileImageSource;
            }
            else {
                // Copying into a new WriteableBitmap keeps the bound image separate from the
                // cached entry; the cast requires the cached source to be a BitmapSource.
                wb = new WriteableBitmap(threadResourseDic[path] as BitmapSource);
                return wb;
            }
        }

        private void StartBackgroundWorker()
        {
            // The worker is created once per converter instance and reused. RunWorkerAsync is
            // called again only when the worker is idle, because calling it while it is busy
            // throws InvalidOperationException.
            if (loadImageThread == null)
            {
                loadImageThread = new BackgroundWorker();
                loadImageThread.DoWork += LoadImageThread_DoWork;
                loadImageThread.WorkerSupportsCancellation = true;
                loadImageThread.RunWorkerAsync();
            }
            else {
                if (!loadImageThread.IsBusy)
                {
                    loadImageThread.RunWorkerAsync();
                }
            }
        }

        // 线程任务开始
        private void LoadImageThread_DoWork(object sender, DoWorkEventArgs e)
        {
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Empties both static caches, so the next Convert for any path starts again from the
        /// default picture; every instance is affected.
        /// </summary>
        public static void ClearIcon() {
            threadResourseDic.Clear();
            iconDic.Clear();
        }
    }
}
