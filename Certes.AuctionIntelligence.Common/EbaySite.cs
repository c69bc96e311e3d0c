/*
 * Sites numbered from US = 0 in declaration order; ConvertToEbaySiteString maps them to site
 * strings.
 */
using Certes.AuctionIntelligence.Common.ResX;

namespace Certes.AuctionIntelligence.Common
{
    public enum EbaySite
    {
        US = 0,
        UK,
        USMotors,
        DE,
        AU
    }
}
