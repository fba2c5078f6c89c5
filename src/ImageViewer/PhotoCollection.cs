/*
 * Holds the image files found directly inside one folder as an observable list that is rebuilt
 * each time Path is set. The setter stores the path and clears the list first, so a missing or
 * unreadable folder ends up empty rather than keeping the previous folder's photos. It then adds
 * one Photo per file whose lowercased extension is in Extensions, and IsEmpty reports whether that
 * left no items.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;

namespace ImageViewer
{
    /// <summary>
    /// フォルダ内の画像ファイルのコレクション
    /// </summary>
    public class PhotoCollection : ObservableCollection<Photo>
    {
        /// <summary>
        /// 画像とみなす拡張子
        /// </summary>
        private static readonly string[] Extensions = { ".jpg", ".jpeg", ".png", ".bmp", ".gif", ".tif", ".tiff" };

        private string path;

        /// <summary>
        /// 画像を列挙するフォルダのパス、設定すると中身を読み直す
        /// </summary>
        public string Path
        {
            get
            {
                return path;
            }
            set
            {
                path = value;
                // The path is stored even when it is not a folder, so Path returns whatever was
                // last set.
                Clear();

                // 不正なパスなら空のまま
                if (!Directory.Exists(path))
                {
                    return;
                }

                try
                {
                    foreach (FileInfo file in new DirectoryInfo(path).GetFiles())
                    {
                        // For "b.JPG" the lowercased ".jpg" is found in the table and the file is
                        // added; "c.txt" is skipped.
                        if (Array.IndexOf(Extensions, file.Extension.ToLowerInvariant()) >= 0)
                        {
                            Add(new Photo(file.FullName));
                        }
                    }
                }
                catch (UnauthorizedAccessException)
                {
                    // 読めないフォルダは空のまま
                }
                catch (IOException)
                {
                    // 読めないフォルダは空のまま
                }
            }
        }

        /// <summary>
        /// 画像が1つもないか
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return Count == 0;
            }
        }
    }
}
