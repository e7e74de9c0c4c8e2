/*
 * A grid row describing one extra file or folder to package. It holds a source path, a target
 * path, a base target location, an overwrite flag and a folder flag. Every setter stores the value
 * and then raises PropertyChanged, with the name supplied by CallerMemberName.
 */
using AlbeTix.Core.Interfaces;
using AlbeTix.XMLTools;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace AlbeTix.Core.Interfaces.Tools
{
    public class AddnlAppFile : INotifyPropertyChanged
    {
        private string _AddnAppFileSourcePath = string.Empty;
        private string _AddnAppFileTargetPath = string.Empty;
        /// <summary>
        /// Inside this class, the bare name RuntimeBaseTargetPaths refers to the nested static
        /// class below, so the field's type needs the Interfaces prefix. The initializer's
        /// RuntimeBaseTargetPaths.UserPath is the nested constant, which equals the enum's
        /// UserPath.
        /// </summary>
        private Interfaces.RuntimeBaseTargetPaths _RuntimeBaseTargetPath = RuntimeBaseTargetPaths.UserPath;
        private bool _AddnAppFileOverwrite = false;
        private bool _IsFolder = false;

        /// <summary>
        /// There is no equality check, so assigning the same path still raises PropertyChanged.
        /// </summary>
        public string AddnAppFileSrcPath
        {
            get => _AddnAppFileSourcePath;
            set
            {
                _AddnAppFileSourcePath = value;
                OnPropertyChanged();
            }
        }

        public string AddnAppFileTargetPath
        {
            get => _AddnAppFileTargetPath;
            set
            {
                _AddnAppFileTargetPath = value;
                OnPropertyChanged();
            }
        }

        public Interfaces.RuntimeBaseTargetPaths RuntimeBaseTargetPath
        {
            get => _RuntimeBaseTargetPath;
            set
            {
                _RuntimeBaseTargetPath = value;
                OnPropertyChanged();
            }
        }

        public bool AddnAppFileOverwrite
        {
            get => _AddnAppFileOverwrite;
            set
            {
                _AddnAppFileOverwrite = value;
                OnPropertyChanged();
            }            
        }

        /// <summary>
        /// ADD-IN Files Source Paths to file(s) or folder(s)
        /// If true, the source is a folder, not a file
        /// </summary>
        public bool IsFolder
        {
            get => _IsFolder;
            set
            {
                _IsFolder = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Creates an instance holding the field defaults: empty paths, UserPath, and both flags
        /// false.
        /// </summary>
        public AddnlAppFile()
        {

        }

        /// <summary>
        /// Both XML helpers pass straight through to AlbeTix.XMLTools.Tools for this type.
        /// </summary>
        public static string SerializeToXML(AddnlAppFile info)
        {
            return AlbeTix.XMLTools.Tools.SerializeToXML(info);
        }

        public static AddnlAppFile DeSerializeFromXML(string s)
        {
            return AlbeTix.XMLTools.Tools.DeSerializeFromXML<AddnlAppFile>(s);
        }

        /// <summary>
        /// The base targets under this class's name (AddnlAppFile.RuntimeBaseTargetPaths.X), as ⎕CPC and ⎕WRE write them.
        /// </summary>
        public static class RuntimeBaseTargetPaths
        {
            /// <summary>
            /// Each constant aliases the matching Interfaces.RuntimeBaseTargetPaths value. Writing
            /// AddnlAppFile.RuntimeBaseTargetPaths.X therefore yields the same enum value as the
            /// top-level enum.
            /// </summary>
            public const Interfaces.RuntimeBaseTargetPaths ExecutablePath = Interfaces.RuntimeBaseTargetPaths.ExecutablePath;
            public const Interfaces.RuntimeBaseTargetPaths UserPath = Interfaces.RuntimeBaseTargetPaths.UserPath;
            public const Interfaces.RuntimeBaseTargetPaths CustomPath = Interfaces.RuntimeBaseTargetPaths.CustomPath;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string name = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
