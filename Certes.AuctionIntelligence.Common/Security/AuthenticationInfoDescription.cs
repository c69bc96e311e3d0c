/*
 * Outcomes of licence authentication, numbered 0 to 12 in declaration order.
 * AuthenticationInfo.DescriptionId stores these numbers, and ConvertToDescription turns them into
 * localised text.
 */
namespace Certes.AuctionIntelligence.Common.Security
{
    public enum AuthenticationInfoDescription
    {
        UNINITIALIZED = 0,
        AutoAuthenticationEnabled,
        BlackListDescription,
        InvalidProductInfo,
        InvalidRegistrationInfo,
        NewVersionRequired,
        SAIsNotValidUser,
        SubscriptionExpired,
        SubscriptionExpiredTrial,
        Success,
        SuccessTrial,
        WhiteListDescription,
        InvalidRegistrationInfoAddin
    }
}
