/*
 * Copies files and named subfolders from one folder to another, and reads and writes INI keys
 * through the Windows profile-string API. CopyDir lists the top-level files of each named
 * subfolder and hands them to CopyFile, so both share the same overwrite and error handling. The
 * copy methods print the exception message and return false on failure. The INI methods do nothing
 * to a file that does not already exist.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace UpdateLib
{
    /// <summary>
    /// 文件帮助类
    /// </summary>
    public class FileHelper
    {
        /// <summary>
        /// WritePrivateProfileString - INI配置文件处理
        /// </summary>
        /// <param name="section"></param>
        /// <param name="key"></param>
        /// <param name="val"></param>
        /// <param name="filePath"></param>
        /// <returns></returns>
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        /// <summary>
        /// GetPrivateProfileString - INI配置文件处理
        /// </summary>
        /// <param name="section"></param>
        /// <param name="key"></param>
        /// <param name="def"></param>
        /// <param name="retVal"></param>
        /// <param name="size"></param>
        /// <param name="filePath"></param>
        /// <returns></returns>
        [DllImport("kernel32")]
        private static extern long GetPrivateProfileString(string section, string key, string def, StringBuilder retVal,int size, string filePath);

        /// <summary>
        /// 文件夹复制
        /// </summary>
        /// <param name="srcDir">源文件夹</param>
        /// <param name="desDir">目标文件夹</param>
        /// <param name="copyDir">要复制的文件夹</param>
        /// <returns></returns>
        public static bool CopyDir(string srcDir, string desDir, List<string> copyDir)
        {
            // An exception while creating or listing a folder ends the loop and returns false, and
            // folders already copied stay copied. A failed file copy is handled inside CopyFile
            // and does not reach this catch.
            try
            {

                foreach (var dir in copyDir)
                {
                    // Each entry is a name relative to both roots: srcDir "C:\app" with dir
                    // "Global" gives "C:\app\Global", and desDir gets a matching folder.
                    string srcDirName = Path.Combine(srcDir, dir);//构造源路径
                    string desDirName = Path.Combine(desDir, dir);//构造目标路径
                    if (!Directory.Exists(desDirName))
                    {
                        Directory.CreateDirectory(desDirName);
                    }
                    //得到源文件夹里带后缀名的所有文件集合
                    List<string> copyFile = new List<string>();
                    // Only files directly inside the folder are collected, so nested subfolders
                    // are not copied.
                    foreach (var file in Directory.GetFiles(srcDirName))
                    {
                        copyFile.Add(Path.GetFileName(file));
                    }

                    // CopyFile catches its own errors and its result is not used, so the value
                    // returned here reflects only folder creation and listing.
                    CopyFile(srcDirName, desDirName, copyFile);
                }
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return false;
            }
        }

        /// <summary>
        /// 文件复制
        /// </summary>
        /// <param name="srcDir">源文件夹</param>
        /// <param name="desDir">目标文件夹</param>
        /// <param name="copyFile">带后缀的源文件集合</param>
        /// <returns></returns>
        public static bool CopyFile(string srcDir, string desDir, List<string> copyFile)
        {
            try
            {
                // The target folder is created when missing, including any missing parent folders,
                // so callers need not create it first.
                if (!Directory.Exists(desDir))
                {
                    Directory.CreateDirectory(desDir);
                }
                foreach (var fileName in copyFile)
                {
                    string srcFileName = Path.Combine(srcDir, fileName);
                    string desFileName = Path.Combine(desDir, fileName);
                    // Passing true overwrites a file of the same name. The first copy that fails
                    // ends the loop, and files copied before it are kept.
                    File.Copy(srcFileName, desFileName, true);
                }
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return false;
            }
        }

        /// <summary>
        /// 文件解压
        /// </summary>
        /// <param name="zipFilePath"></param>
        /// <returns></returns>
        public string UnzipFile(string zipFilePath)
        {
            return string.Empty;
        }

        /// <summary>
        /// 读取配置文件
        /// </summary>
        /// <param name="Section"> 节点名</param>
        /// <param name="Key">字段</param>
        /// <param name="NoText">默认值</param>
        /// <param name="iniFilePath">文件路径</param>
        /// <returns></returns>
        public static string ReadIniData(string Section, string Key, string NoText,string iniFilePath)
        {
            if (File.Exists(iniFilePath))
            {
                // The 1024-character buffer caps the value, so longer values come back cut short
                // to fit the buffer and its terminator.
                StringBuilder temp = new StringBuilder(1024);
                // When the section or key is absent, the API writes NoText into the buffer, so the
                // caller gets its own default back.
                GetPrivateProfileString(Section, Key, NoText, temp, 1024, iniFilePath);
                return temp.ToString();
            }
            // A missing file gives an empty string, not NoText.
            return string.Empty;
        }

        /// <summary>
        /// 写入配置文件
        /// </summary>
        /// <param name="Section"></param>
        /// <param name="Key"></param>
        /// <param name="Value"></param>
        /// <param name="iniFilePath"></param>
        /// <returns></returns>
        public static bool WriteIniData(string Section, string Key, string Value, string iniFilePath)
        {
            // Only existing files are written to, so this method never creates a new INI file.
            if (File.Exists(iniFilePath))
            {
                long OpStation = WritePrivateProfileString(Section, Key, Value, iniFilePath);
                // The API returns zero on failure and a non-zero value on success.
                if (OpStation == 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return false;
            }
        }
    }
}
