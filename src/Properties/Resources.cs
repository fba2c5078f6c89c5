/*
 * Exposes four icons as static properties, each read from the application's resources through a
 * pack URI. The folder part of the URI is built from this assembly's name, so the icons must be
 * embedded under Icons with the .ico extension.
 */
using System;
using System.Drawing;
using System.Windows;

namespace ImageViewer.Properties
{
    /// <summary>
    /// タスクバーボタン用のアイコンリソース
    /// </summary>
    internal static class Resources
    {
        internal static Icon first
        {
            get
            {
                return GetIcon("first");
            }
        }

        internal static Icon previous
        {
            get
            {
                return GetIcon("previous");
            }
        }

        internal static Icon next
        {
            get
            {
                return GetIcon("next");
            }
        }

        internal static Icon last
        {
            get
            {
                return GetIcon("last");
            }
        }

        /// <summary>
        /// リソースからアイコンを取得する
        /// </summary>
        /// <param name="filename">アイコン名</param>
        /// <returns>アイコンオブジェクト</returns>
        private static Icon GetIcon(string filename)
        {
            string iconFolder = string.Format("/{0};component/Icons/", typeof(Resources).Assembly.GetName().Name);
            Uri uri = new Uri(iconFolder + filename + ".ico", UriKind.Relative);
            // Each property read opens the resource stream again and constructs a new Icon, so
            // repeated reads return separate objects.
            return new Icon(Application.GetResourceStream(uri).Stream);
        }
    }
}
