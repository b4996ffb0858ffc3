/*
 * Opens Explorer on the folder of the given files or folders with those items selected, one window
 * a folder, through the shell's SHOpenFolderAndSelectItems.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace Sytemex.Converter.UI.Utils
{
    /// <summary>
    /// Paths are grouped by parent folder, and each group opens one Explorer window with its items
    /// selected. Every ID list made by ILCreateFromPathW is freed in the finally block, even when
    /// the shell call throws.
    /// </summary>
    public static class ShowSelectedInExplorer
    {
        public static void FilesOrFolders(IEnumerable<string> paths)
        {
            foreach (IGrouping<string, string> folder in paths.GroupBy(Path.GetDirectoryName))
            {
                IntPtr folderItem = ILCreateFromPathW(folder.Key);
                IntPtr[] items = folder.Select(ILCreateFromPathW).ToArray();
                try
                {
                    SHOpenFolderAndSelectItems(folderItem, (uint)items.Length, items, 0);
                }
                finally
                {
                    ILFree(folderItem);
                    foreach (IntPtr item in items)
                        ILFree(item);
                }
            }
        }

        /// <summary>
        /// CharSet.Unicode matches the W entry point, so the path is passed as UTF-16.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr ILCreateFromPathW(string path);

        [DllImport("shell32.dll")]
        private static extern void ILFree(IntPtr item);

        [DllImport("shell32.dll")]
        private static extern int SHOpenFolderAndSelectItems(IntPtr folder, uint count, IntPtr[] items, uint flags);
    }
}
