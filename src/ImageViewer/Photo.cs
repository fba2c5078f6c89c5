using System;

namespace ImageViewer
{
    /// <summary>
    /// 画像ファイル1枚
    /// </summary>
    public class Photo
    {
        /// <summary>
        /// 画像ファイルのUri
        /// </summary>
        public Uri Source { get; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="path">画像ファイルのフルパス</param>
        public Photo(string path)
        {
            // The Uri constructor needs an absolute path, so a relative path throws
            // UriFormatException.
            Source = new Uri(path);
        }
    }
}
