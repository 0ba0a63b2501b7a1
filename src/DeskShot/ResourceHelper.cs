/*
 * Loads images, icons, bitmaps and cursors that are embedded in the assembly under the
 * "DeskShot.Resources" prefix. Each image loader decodes the resource into a temporary object and
 * returns a separate copy, so the manifest stream can be closed. Cursors go through a
 * lock-guarded, case-insensitive cache. On a cache miss, LoadCursorInternal tries the embedded
 * resource first and then a Resources folder next to the assembly.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DeskShot
{
    public static class ResourceHelper
    {
        private static Assembly assembly = Assembly.GetExecutingAssembly();
        private static string resourceNamespace = "DeskShot.Resources";

        /// <summary>
        /// Load an embedded image by resource name.
        /// </summary>
        public static Image LoadImage(string resourceName)
        {
            // The caller passes only the part after the prefix, so "logo.png" is looked up as
            // "DeskShot.Resources.logo.png".
            var fullName = resourceNamespace + "." + resourceName;
            using (var stream = assembly.GetManifestResourceStream(fullName))
            {
                if (stream == null)
                    throw new FileNotFoundException($"Embedded resource not found: {fullName}");
                // A GDI+ Bitmap built from a stream needs that stream for its whole lifetime, so
                // the caller gets a copy that does not depend on the disposed stream. The caller
                // owns that copy.
                using (var temp = new Bitmap(stream))
                    return new Bitmap(temp);
            }
        }

        /// <summary>
        /// Load an embedded icon.
        /// </summary>
        public static Icon LoadIcon(string resourceName)
        {
            var fullName = resourceNamespace + "." + resourceName;
            using (var stream = assembly.GetManifestResourceStream(fullName))
            {
                if (stream == null)
                    throw new FileNotFoundException($"Embedded resource not found: {fullName}");
                // The clone stays valid after both the temporary icon and the stream are disposed.
                using (var temp = new Icon(stream))
                    return (Icon)temp.Clone();
            }
        }

        /// <summary>
        /// Load an embedded bitmap.
        /// </summary>
        public static Bitmap LoadBitmap(string resourceName)
        {
            var fullName = resourceNamespace + "." + resourceName;
            using (var stream = assembly.GetManifestResourceStream(fullName))
            {
                if (stream == null)
                    throw new FileNotFoundException($"Embedded resource not found: {fullName}");
                using (var temp = new Bitmap(stream))
                    return new Bitmap(temp);
            }
        }

        // Cache for loaded cursors to avoid reloading
        private static readonly Dictionary<string, Cursor> cursorCache = new Dictionary<string, Cursor>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Load a cursor from an embedded resource. Cursors are cached for better performance.
        /// Supports .cur, .ico, .png, and other image formats.
        /// For .cur files, LoadCursorFromFile is used for proper cursor rendering.
        /// </summary>
        public static Cursor LoadCursor(string resourceName)
        {
            // The whole lookup and load run inside the lock, so parallel callers asking for the
            // same name get one Cursor object. Every caller shares that instance, so disposing it
            // would break later lookups.
            lock (cursorCache)
            {
                if (cursorCache.TryGetValue(resourceName, out var cachedCursor))
                {
                    return cachedCursor;
                }

                // If loading throws, nothing is stored, and the next call for that name tries
                // again.
                Cursor cursor = LoadCursorInternal(resourceName);
                cursorCache[resourceName] = cursor;
                return cursor;
            }
        }

        [DllImport("user32.dll", SetLastError = true)]
        private static extern IntPtr LoadCursorFromFile(string lpFileName);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool DestroyCursor(IntPtr hCursor);

        /// <summary>
        /// Any directory part of the name is dropped, so "Cursors\pen.cur" is looked up as
        /// "DeskShot.Resources.pen.cur". Errors on the embedded path are swallowed, and control
        /// falls through to the file-system fallback.
        /// </summary>
        private static Cursor LoadCursorInternal(string resourceName)
        {
            // First try to load from embedded resource
            string fileName = Path.GetFileName(resourceName);
            string fullResourceName = resourceNamespace + "." + fileName;

            using (var stream = assembly.GetManifestResourceStream(fullResourceName))
            {
                if (stream != null)
                {
                    // For .cur files, we need to extract to temp file and use LoadCursorFromFile
                    if (Path.GetExtension(fileName).Equals(".cur", StringComparison.OrdinalIgnoreCase))
                    {
                        // The temp file is named after the resource, and File.Create overwrites
                        // any file already there. The finally block deletes it once the cursor
                        // handle has been loaded from it.
                        string tempFile = Path.Combine(Path.GetTempPath(), fileName);
                        try
                        {
                            using (var fs = File.Create(tempFile))
                            {
                                stream.CopyTo(fs);
                            }
                            IntPtr hCursor = LoadCursorFromFile(tempFile);
                            // A zero handle means the Win32 load failed. That case falls through
                            // to the folder fallback instead of throwing.
                            if (hCursor != IntPtr.Zero)
                            {
                                return new Cursor(hCursor);
                            }
                        }
                        catch { }
                        finally
                        {
                            try { if (File.Exists(tempFile)) File.Delete(tempFile); } catch { }
                        }
                    }
                    else
                    {
                        // For other images, use GetHicon
                        try
                        {
                            using (var bmp = new Bitmap(stream))
                            {
                                // Disposing the bitmap leaves the icon handle that GetHicon
                                // created alive, and the Cursor is built from that handle.
                                return new Cursor(bmp.GetHicon());
                            }
                        }
                        catch { }
                    }
                }
            }

            // Fallback: Try to load from file system
            string entryPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // This guards against an empty assembly location, which would otherwise give a bogus
            // relative folder.
            if (!string.IsNullOrEmpty(entryPath))
            {
                // The file is looked up in a "Resources" subfolder next to the assembly, using the
                // same stripped file name.
                string resourcePath = Path.Combine(Path.Combine(entryPath, "Resources"), fileName);
                if (File.Exists(resourcePath))
                {
                    // Use LoadCursorFromFile for .cur files, otherwise load as image
                    if (Path.GetExtension(resourcePath).Equals(".cur", StringComparison.OrdinalIgnoreCase))
                    {
                        IntPtr hCursor = LoadCursorFromFile(resourcePath);
                        if (hCursor != IntPtr.Zero)
                        {
                            return new Cursor(hCursor);
                        }
                    }
                    else
                    {
                        // Unlike the embedded path, exceptions here are not caught. An unreadable
                        // image file therefore propagates out of LoadCursor, and nothing is
                        // cached.
                        using (var bitmap = new Bitmap(resourcePath))
                        {
                            return new Cursor(bitmap.GetHicon());
                        }
                    }
                }
            }

            // This is reached when neither source gives a cursor, including when a .cur file is
            // found but the Win32 load returns zero.
            throw new FileNotFoundException("Cursor resource not found: " + resourceName);
        }
    }
}
