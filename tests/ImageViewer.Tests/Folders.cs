/*
 * Creates a fresh folder under the test output directory and fills it with empty files of the
 * given names, for tests that need real files on disk.
 */
using System;
using System.IO;

namespace ImageViewer.Tests
{
    /// <summary>
    /// テスト用のフォルダを作る
    /// </summary>
    internal static class Folders
    {
        /// <summary>
        /// 空のファイルを持つフォルダを出力フォルダの下に作る
        /// (一時フォルダは隠しフォルダAppDataの下にあり、ツリーに出ないため使わない)
        /// </summary>
        /// <param name="files">ファイル名</param>
        /// <returns>フォルダのフルパス</returns>
        public static string Make(params string[] files)
        {
            // The "N" format gives the GUID as 32 hex digits without hyphens, so each call gets
            // its own folder and tests do not see each other's files.
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "folders", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            foreach (string file in files)
            {
                File.WriteAllText(Path.Combine(folder, file), string.Empty);
            }
            return folder;
        }
    }
}
