/*
 * Declares the session enums and the contracts for host error maps, function-key definitions and
 * their list, session visibility, and output-buffering limits.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace AlbeTix.Common.Session
{
    public enum HostTypes
    {
        Windows,
        IOS,
        Android,
        File,
        Unix,
        MacOs,
        APLNG
    }

    /// <summary>
    /// Values are fixed explicitly, so each option keeps its number if members are reordered.
    /// </summary>
    public enum PfKeyActionOption
    {
        Insert = 0,
        Execute = 1,
        Edit = 2,
        Redefinable = 3,
        NotRedefinable = 4
    }

    public interface IHostErrorMap
    {
        int HostErrorNo { get; set; }
        bool HostMapUse { get; set; }
        string HostMessage { get; set; }
        HostTypes HostType { get; set; }
        int HResult { get; set; }

        /// <summary>
        /// The interface declares this event itself rather than extending INotifyPropertyChanged.
        /// </summary>
        event PropertyChangedEventHandler PropertyChanged;
    }

    public interface IPfDefn
    {
        string pfAction { get; set; }
        /// <summary>
        /// The modifier flags are read-only here, so only an implementing class decides them.
        /// </summary>
        bool pfAlt { get; }
        bool pfControl { get; }
        int pfKeyNum { get; set; }
        bool pfShift { get; }
        PfKeyActionOption pfKeyActionOption { get; set; }
    }

    public interface IPfDefns
    {
        List<IPfDefn> pfDefnsList { get; set; }
    }

    public interface ISessionVisibility
    {
        void HideSession();
        void ShowSession();
        bool IsSessionVisible { get; }
    }

    public interface IAplOutputBuffering
    {
        int EventLimit { get; set; }
        int LineLimit { get; set; }
        int TimeLimit { get; set; }
        int SampleCount { get; set; }
        int SampleAge { get; set; }

        event PropertyChangedEventHandler PropertyChanged;
    }
}
