using AlbeTix.XMLTools;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace AlbeTix.CpcTools;

/// <summary>
/// This class holds the information for the Addnl Applications or
/// Supporting Files associated with the runtime deployment
/// </summary>
public class AddnlAppFile : INotifyPropertyChanged
{
    #region "Instance Data"
    /// <summary>
    /// Defaults to ExecutablePath, the enum's zero value, until a value is assigned or
    /// deserialized.
    /// </summary>
    private RuntimeBaseTargetPaths _RuntimeBaseTargetPath;
    private bool _AddnAppFileOverwrite;
    /// <summary>
    /// Starts as empty rather than null so the path getters never return null on a new instance.
    /// </summary>
    private string _AddnAppFileSourcePath = string.Empty;
    private string _AddnAppFileTargetPath = string.Empty;
    #endregion

    #region "Constructors and Finalizers"
    /// <summary>
    /// Kept public and parameterless so XML deserialization can create instances.
    /// </summary>
    public AddnlAppFile()
    {


    }
    #endregion

    #region "Properties"

    /// <summary>
    /// Gets the Addnl App Source path.
    /// </summary>
    public string AddnAppFileSrcPath
    {
        get { return _AddnAppFileSourcePath; }
        set
        {
            _AddnAppFileSourcePath = value;
            // Raised on every set, even when the value is unchanged; the literal must track the
            // property name if it is renamed.
            OnPropertyChanged("AddnAppFileSrcPath");
        }

    }

    /// <summary>
    /// Gets the Addnl Appplication Target path.
    /// </summary>
    public string AddnAppFileTargetPath
    {
        get { return _AddnAppFileTargetPath; }
        set
        {
            _AddnAppFileTargetPath = value;
            OnPropertyChanged("AddnAppFileTargetPath");
        }

    }

    /// <summary>
    /// Gets the base target(root) location of the Addnl Application.
    /// </summary>
    public RuntimeBaseTargetPaths RuntimeBaseTargetPath
    {
        get { return _RuntimeBaseTargetPath; }
        set
        {
            _RuntimeBaseTargetPath = value;
            OnPropertyChanged("RuntimeBaseTargetPath");
        }
    }

    /// <summary>
    /// Determines if an existing destination is overwritten.
    /// </summary>
    public bool AddnAppFileOverwrite
    {
        get { return _AddnAppFileOverwrite; }
        set
        {
            _AddnAppFileOverwrite = value;
            OnPropertyChanged("AddnAppFileOverwrite");
        }

    }
    #endregion

    #region "Methods"
    public static string SerializeToXML(AddnlAppFile info)
    {
        return AlbeTix.XMLTools.Tools.SerializeToXML(info);

    }

    public static AddnlAppFile DeSerializeFromXML(string s)
    {
        return AlbeTix.XMLTools.Tools.DeSerializeFromXML<AddnlAppFile>(s);
    }

    #endregion

    #region Interfaces

    public event PropertyChangedEventHandler PropertyChanged;

    protected void OnPropertyChanged([CallerMemberName] string name = "")
    {
        // With no subscribers the null-conditional skips the call, so setting a property never
        // throws here.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
    }

    #endregion Interfaces

    #region "Enums"
    public enum RuntimeBaseTargetPaths
    {
        [Description("Executable Path")]
        ExecutablePath,
        [Description("Custom Path")]
        CustomPath
    }
    #endregion
}
