/*
 * Empty class whose type anchors the ResourceManager for the message and currency strings.
 */
namespace Certes.AuctionIntelligence.Common.ResX
{
    public class IntlResources
    {
    }
}
