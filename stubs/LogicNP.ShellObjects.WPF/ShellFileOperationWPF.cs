// Stand-in for the vendor's file operation component (the real assembly can't be had): copies,
// moves, deletes and renames with System.IO, showing the progress dialog of this stand-in.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Windows;

namespace LogicNP.ShellObjects
{
    [Flags]
    public enum ShellFileOperationFlags
    {
        Silent = 0x0004,
        WantNukeWarning = 0x4000
    }

    public class ShellFileOperationWPF : FrameworkElement
    {
        public StringCollection SourceFiles { get; } = new StringCollection();
        public StringCollection DestinationFiles { get; } = new StringCollection();
        public ShellFileOperationFlags Flags { get; set; }
        public string ProgressDialogText { get; set; } = "";

        /// <summary>
        /// Puts a copy of every source file or folder into each destination folder.
        /// </summary>
        public void Copy()
        {
            string[] destinations = new string[DestinationFiles.Count];
            DestinationFiles.CopyTo(destinations, 0);
            Run(ProgressDialogAnimation.FILE_COPY, "Copying", source =>
            {
                foreach (string destination in destinations)
                    CopyInto(source, destination);
            });
        }

        /// <summary>
        /// Moves every source file or folder into the first destination folder.
        /// </summary>
        public void Move()
        {
            if (DestinationFiles.Count == 0)
                return;
            string destination = DestinationFiles[0];
            Run(ProgressDialogAnimation.FILE_MOVE, "Moving", source =>
                MovePath(source, Path.Combine(destination, Path.GetFileName(source))));
        }

        public void Delete()
        {
            if ((Flags & ShellFileOperationFlags.WantNukeWarning) != 0 &&
                MessageBox.Show("Are you sure you want to permanently delete these " + SourceFiles.Count + " item(s)?",
                    "Confirm Delete", MessageBoxButton.YesNo, MessageBoxImage.Warning) != MessageBoxResult.Yes)
                return;
            Run(ProgressDialogAnimation.RECYLCE_BIN_FILE_DELETE, "Deleting", source =>
            {
                if (Directory.Exists(source))
                    Directory.Delete(source, true);
                else
                    File.Delete(source);
            });
        }

        /// <summary>
        /// Renames each source to the destination path at the same index.
        /// </summary>
        public void Rename()
        {
            int i = 0;
            Run(ProgressDialogAnimation.FILE_OPERATION, "Renaming", source =>
            {
                if (i < DestinationFiles.Count)
                    MovePath(source, DestinationFiles[i]);
                i++;
            });
        }

        /// <summary>
        /// Applies the step to every source, in the progress dialog unless Silent is set; the
        /// dialog's Cancel stops before the next source.
        /// </summary>
        void Run(ProgressDialogAnimation animation, string verb, Action<string> step)
        {
            string[] sources = new string[SourceFiles.Count];
            SourceFiles.CopyTo(sources, 0);
            ShellProgressDialogWPF dialog = null;
            if ((Flags & ShellFileOperationFlags.Silent) == 0)
            {
                dialog = new ShellProgressDialogWPF { Title = ProgressDialogText, Animation = animation };
                dialog.Show(Window.GetWindow(this));
            }
            try
            {
                for (int n = 0; n < sources.Length; n++)
                {
                    if (dialog != null)
                    {
                        if (dialog.HasUserCancelled)
                            break;
                        dialog.Line1 = verb + " " + Path.GetFileName(sources[n]);
                        dialog.SetProgress(n, sources.Length);
                    }
                    try
                    {
                        step(sources[n]);
                    }
                    // A name that a path can't hold is refused as a failed step is.
                    catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException)
                    {
                        MessageBox.Show(e.Message, verb, MessageBoxButton.OK, MessageBoxImage.Error);
                        break;
                    }
                }
            }
            finally
            {
                if (dialog != null)
                    dialog.Hide();
            }
        }

        static void CopyInto(string source, string folder)
        {
            string target = Path.Combine(folder, Path.GetFileName(source));
            if (!Directory.Exists(source))
            {
                File.Copy(source, target, true);
                return;
            }
            Directory.CreateDirectory(target);
            foreach (string entry in Directory.GetFileSystemEntries(source))
                CopyInto(entry, target);
        }

        static void MovePath(string source, string target)
        {
            if (Directory.Exists(source))
                Directory.Move(source, target);
            else
                File.Move(source, target);
        }
    }
}
