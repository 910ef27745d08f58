using System;
using System.Reflection;
using System.IO;

namespace TalviTia.GripsNow.UserInterface
{   
    /// <summary>
    /// Reads the title, version and product details of an assembly for display.
    /// </summary>
    class AssemblyInfo
    {
        Assembly assm;

        public AssemblyInfo()
        {
            assm = Assembly.GetExecutingAssembly() ;
        }

        /// <summary>
        /// A null argument falls back to the assembly this class is built into.
        /// </summary>
        public AssemblyInfo(Assembly assm)
        {
            if (!object.Equals(assm, null))
            {
                this.assm = assm;
            }
            else
            {
                this.assm = Assembly.GetExecutingAssembly();
            }
        }
        
        /// <summary>
        /// Uses the title attribute when it is present and not empty. Otherwise it uses the file
        /// name from CodeBase without its extension, so "Desk.exe" gives "Desk".
        /// </summary>
        public string Title
        {
            get
            {
                if (!object.Equals(assm, null))
                {
                    object[] attributes = assm.GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
                    if (attributes.Length > 0)
                    {
                        AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)attributes[0];
                        if (titleAttribute.Title != "")
                        {
                            return titleAttribute.Title;
                        }
                    }
                    return System.IO.Path.GetFileNameWithoutExtension(assm.CodeBase);
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public string Version
        {
            get
            {
                if (!object.Equals(assm, null))
                {
                    return assm.GetName().Version.ToString();
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Returns 0 when no assembly is set, so callers can still compare numbers.
        /// </summary>
        public int VersionMinor
        {
            get
            {
                if (!object.Equals(assm, null))
                {
                    return assm.GetName().Version.Minor;
                }
                else
                {
                    return 0;
                }
            }
        }

        public int VersionMajor
        {
            get
            {
                if (!object.Equals(assm, null))
                {
                    return assm.GetName().Version.Major;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// This getter and the ones after it return an empty string when the attribute is missing.
        /// Only the first attribute found is read.
        /// </summary>
        public string Description
        {
            get
            {
                if (!object.Equals(assm, null))
                {
                    object[] objs = assm.GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
                    if (objs.Length == 0)
                    {
                        return "";
                    }
                    else
                    {
                        return ((AssemblyDescriptionAttribute)objs[0]).Description;
                    }
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public string Product
        {
            get
            {
                if (!object.Equals(assm, null))
                {
                    object[] objs = assm.GetCustomAttributes(typeof(AssemblyProductAttribute), false);
                    if (objs.Length == 0)
                    {
                        return "";
                    }
                    else
                    {
                        return ((AssemblyProductAttribute)objs[0]).Product;
                    }
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public string Copyright
        {
            get
            {
                if (!object.Equals(assm, null))
                {
                    object[] objs = assm.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
                    if (objs.Length == 0)
                    {
                        return "";
                    }
                    else
                    {
                        return ((AssemblyCopyrightAttribute)objs[0]).Copyright;
                    }
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public string Company
        {
            get
            {
                if (!object.Equals(assm, null))
                {
                    object[] objs = assm.GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
                    if (objs.Length == 0)
                    {
                        return "";
                    }
                    else
                    {
                        return ((AssemblyCompanyAttribute)objs[0]).Company;
                    }
                }
                else
                {
                    return string.Empty;
                }
            }
        }    
    }
    
}
