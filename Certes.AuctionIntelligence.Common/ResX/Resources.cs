/*
 * Empty class whose type anchors the ResourceManager for the general resource set.
 */
namespace Certes.AuctionIntelligence.Common.ResX
{
    public class Resources
    {
    }
}
