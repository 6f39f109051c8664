/*
 * Exposes Android storage locations as static read-only properties, each evaluated on every read
 * with no cached state. AppFile, ExternalStorage and Cache return absolute paths. Movies, Music,
 * Pictures and Downloads return Android's standard directory-type names rather than full paths, so
 * callers must join those with a base directory themselves.
 */
using Android.App;
using Android.Content;
using Android.OS;
using System;

namespace Evmetra.Xamarin.Core.Droid
{
    /// <summary>
    /// 取得 Android 預留目錄
    /// </summary>
    public static class AndroidFolder
    {
        /// <summary>
        /// 檔案目錄
        /// </summary>
        public static string AppFile
        {
            get
            {
                // Resolved through the .NET special-folder API rather than an Android Context, so
                // no context is needed to read it.
                return System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            }
        }

        /// <summary>
        /// 電影目錄
        /// </summary>
        public static string Movies
        {
            get
            {
                return Android.OS.Environment.DirectoryMovies;
            }
        }

        /// <summary>
        /// 音樂目錄
        /// </summary>
        public static string Music
        {
            get
            {
                return Android.OS.Environment.DirectoryMusic;
            }
        }

        /// <summary>
        /// 圖片目錄
        /// </summary>
        public static string Pictures
        {
            get
            {
                return Android.OS.Environment.DirectoryPictures;
            }
        }

        /// <summary>
        /// 下載目錄
        /// </summary>
        public static string Downloads
        {
            get
            {
                return Android.OS.Environment.DirectoryDownloads;
            }
        }

        /// <summary>
        /// 也許是外置存儲卡
        /// </summary>
        public static string ExternalStorage
        {
            get
            {
                return Android.OS.Environment.ExternalStorageDirectory.AbsolutePath;
            }
        }

        /// <summary>
        /// 快取目錄
        /// </summary>
        public static string Cache
        {
            get
            {
                // Uses the application context, so the cache directory belongs to the app and does
                // not depend on which Activity is in front.
                return Application.Context.CacheDir.AbsolutePath;
            }
        }

    }
}
