using System.Collections.ObjectModel;
using System.Reflection;

namespace AlbeTix.APL64WpfSession
{
    public class AssyInfo
    {
        public AssyInfo(string myAssyName)
        {
            // Each property starts with a fallback: the title is the name passed in, the rest are
            // "N/A". If loading or any later read throws, the empty catch keeps the values set so
            // far and leaves the remaining ones at their fallbacks.
            AssyTitle = myAssyName;
            AssyDesc = "N/A";
            AssyComp = "N/A";
            AssyCopy = "N/A";
            AssyVers = "N/A";
            FileVers = "N/A";

            try
            {
                Assembly assy = Assembly.Load(myAssyName);

                AssemblyTitleAttribute t = (AssemblyTitleAttribute)System.Attribute.GetCustomAttribute(assy, typeof(AssemblyTitleAttribute));
                if (t is not null)
                {
                    AssyTitle = t.Title;
                }

                AssemblyDescriptionAttribute d = (AssemblyDescriptionAttribute)System.Attribute.GetCustomAttribute(assy, typeof(AssemblyDescriptionAttribute));
                if (d is not null)
                {
                    AssyDesc = d.Description;
                }

                AssemblyCompanyAttribute c = (AssemblyCompanyAttribute)System.Attribute.GetCustomAttribute(assy, typeof(AssemblyCompanyAttribute));
                if (c is not null)
                {
                    AssyComp = c.Company;
                }

                AssemblyCopyrightAttribute p = (AssemblyCopyrightAttribute)System.Attribute.GetCustomAttribute(assy, typeof(AssemblyCopyrightAttribute));
                if (p is not null)
                {
                    AssyCopy = p.Copyright;
                }

                // If GetName().Version is null, this line throws and the catch leaves both
                // AssyVers and FileVers at "N/A".
                AssyVers = assy.GetName().Version.ToString();

                AssemblyFileVersionAttribute f = (AssemblyFileVersionAttribute)System.Attribute.GetCustomAttribute(assy, typeof(AssemblyFileVersionAttribute));
                if (f is not null)
                {
                    FileVers = f.Version.ToString();
                }


            }
            catch
            {
            }
        }

        public string AssyTitle { get; set; }
        public string AssyDesc { get; set; }
        public string AssyComp { get; set; }
        public string AssyCopy { get; set; }
        public string AssyVers { get; set; }
        public string FileVers { get; set; }
    }

    public class AssyInfoColl
    {
        public AssyInfoColl(Assembly _EntryAssembly, bool _DisplaySubsetInfo)
        {
            EntryAssembly = _EntryAssembly;
            DisplaySubsetInfo = _DisplaySubsetInfo;

            MyAssyInfoColl = new ObservableCollection<AssyInfo>();
            // The entry assembly always takes index 0. GetReferencedAssemblies lists only the
            // assemblies it references directly, not their own references.
            MyAssyInfoColl.Add(new AssyInfo(_EntryAssembly.GetName().FullName.ToString()));

            AssemblyName[] listAssy = EntryAssembly.GetReferencedAssemblies();

            foreach (AssemblyName an in listAssy)
            {
                // With DisplaySubsetInfo false, every reference is added. With it true, only names
                // whose first three characters match "APL" exactly pass, and the comparison is
                // case-sensitive, so "Apl..." is skipped.
                if ((!DisplaySubsetInfo) || ("APL" == an.Name.Substring(0, 3)))
                {
                    MyAssyInfoColl.Add(new AssyInfo(an.FullName.ToString()));
                }
            }
        }

        public bool DisplaySubsetInfo { get; set; }

        public Assembly EntryAssembly { get; set; }

        public ObservableCollection<AssyInfo> MyAssyInfoColl { get; set; }
    }
}
