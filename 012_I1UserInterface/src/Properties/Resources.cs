using System.Resources;

namespace I1UserInterface.Properties
{
    /// <summary>
    /// The I1UserInterface resources (Resources.resx).
    /// </summary>
    public class Resources
    {
        private static ResourceManager resourceMan;

        internal Resources()
        {
        }

        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("I1UserInterface.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// The countries as XML: one entry per country with alpha1 (ISO alpha-2), alpha2 (ISO alpha-3),
        /// code (numeric) and name (upper case), in that order.
        /// </summary>
        public static string Country
        {
            get { return ResourceManager.GetString("Country"); }
        }
    }
}
