/*
 * Holds one shared ResourceManager per resource set, each created at type initialisation;
 * GetString on them reads the current UI culture and falls back to the neutral resources.
 */
using System.Resources;

namespace Certes.AuctionIntelligence.Common.ResX
{
    public class ResourceLoader
    {
        private static     ResourceManager _intlResources = new ResourceManager(typeof(IntlResources));
        public  static     ResourceManager IntlResources
        {
            get { return ResourceLoader._intlResources; }
        }
        private static     ResourceManager _resources = new ResourceManager(typeof(Resources));
        public static     ResourceManager Resources
        {
            get { return ResourceLoader._resources; }
        }
    }
}
