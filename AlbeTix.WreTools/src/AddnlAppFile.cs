/*
 * Stores two path strings, a base-target choice and an overwrite flag, and converts the whole
 * object to and from XML through the generic helpers in Tools. Each property setter stores its
 * value and then raises PropertyChanged, so data-bound views pick up edits.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using AlbeTix.XMLTools;

#nullable enable

namespace AlbeTix.WreTools {
    public class AddnlAppFile : INotifyPropertyChanged {
        /// <summary>
        /// The Description attributes carry the display text, and the values are pinned explicitly
        /// to 0, 1 and 2.
        /// </summary>
        public enum RuntimeBaseTargetPaths {
            [Description( "Executable Path" )]ExecutablePath=0,
            [Description( "User Path" )]UserPath=1,
            [Description( "Custom Path" )]CustomPath=2,
        }
        private bool _AddnAppFileOverwrite;
        private string _AddnAppFileSourcePath=string.Empty;
        private string _AddnAppFileTargetPath = string.Empty;
        private RuntimeBaseTargetPaths _RuntimeBaseTargetPath;

        /// <summary>
        /// Without this line the field would start at ExecutablePath, the enum's zero value, so new
        /// instances begin at UserPath instead.
        /// </summary>
        public AddnlAppFile() {
            _RuntimeBaseTargetPath = RuntimeBaseTargetPaths.UserPath;
        }
        public string AddnAppFileSrcPath { 
            get { return this._AddnAppFileSourcePath; }
            // The event is raised on every assignment, even when the new value equals the old one.
            set { this._AddnAppFileSourcePath = value; OnPropertyChanged(); }
        }
        public string AddnAppFileTargetPath { 
            get { return this._AddnAppFileTargetPath; }
            set { this._AddnAppFileTargetPath = value; OnPropertyChanged(); }
        }

        public RuntimeBaseTargetPaths RuntimeBaseTargetPath { 
            get { return this._RuntimeBaseTargetPath; }
            set { this._RuntimeBaseTargetPath = value; OnPropertyChanged(); }
        }
        public bool AddnAppFileOverwrite {
           get { return this._AddnAppFileOverwrite; }
            set { this._AddnAppFileOverwrite = value; OnPropertyChanged(); }
        }
        public static string SerializeToXML( AddnlAppFile info ) {
            return Tools.SerializeToXML<AddnlAppFile>( info );
        }
        /// <summary>
        /// The return type allows null, so callers must check the result before using it.
        /// </summary>
        public static AddnlAppFile? DeSerializeFromXML( string s ) {
            return Tools.DeSerializeFromXML<AddnlAppFile>( s );
        }

        public event PropertyChangedEventHandler? PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the calling property's name, so the AddnAppFileSrcPath setter
        /// raises the event with "AddnAppFileSrcPath".
        /// </summary>
        protected void OnPropertyChanged( [CallerMemberName] string name = "" ) {
            PropertyChanged?.Invoke( this, new PropertyChangedEventArgs( name ) );
        }
    }
}
