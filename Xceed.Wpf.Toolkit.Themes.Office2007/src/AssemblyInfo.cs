using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Resources;
using System.Windows;
using System.Windows.Markup;
using Xceed.Wpf.Themes;

[assembly: AssemblyTitle( "Xceed.Wpf.Toolkit.Themes.Office2007" )]
[assembly: AssemblyDescription( "Xceed.Wpf.Toolkit Themes" )]

// The following attribute is required for WPF/XAML to locate the generic.xaml resource file at runtime.
[assembly: ThemeInfo( ResourceDictionaryLocation.SourceAssembly, ResourceDictionaryLocation.SourceAssembly )]

[assembly: CLSCompliant( true )]
