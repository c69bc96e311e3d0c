/*
 * Checks the shared constants and the licensing types of the common assembly through their public
 * results. It covers the site string and currency mappings, how redirect queries are built, cookie
 * domain roots, an XML round trip of the authentication record, the text chosen for each
 * authentication outcome and the description looked up for a SKU code.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Certes.AuctionIntelligence.Common;
using Certes.AuctionIntelligence.Common.Security;
using Xunit;

namespace Certes.Tests
{
	public class CommonTests
	{
		[Fact]
		public void CommonConstantsMapsSitesCurrenciesAndUrls()
		{
			// Each of the four listed sites must come back unchanged after converting to a string
			// and back. DE has no string of its own and gives the same one as US. An upper-case
			// host string that matches no mapping converts to US.
			foreach (EbaySite site in new[] { EbaySite.US, EbaySite.UK, EbaySite.USMotors, EbaySite.AU })
				Assert.Equal(site, CommonConstants.ConvertToEbaySiteEnum(CommonConstants.ConvertToEbaySiteString(site)));
			Assert.Equal("ebay.com", CommonConstants.ConvertToEbaySiteString(EbaySite.DE));
			Assert.Equal(EbaySite.US, CommonConstants.ConvertToEbaySiteEnum("EBAY.CO.UK"));
			// The site list is expected in exactly this order.
			Assert.Equal(new object[] { "ebay.com.au", "ebay.co.uk", "ebay.com", "ebaymotors.com" }, CommonConstants.GetEbaySiteList());

			// US and USMotors share one currency, so the mapping from site to currency is
			// many-to-one.
			Assert.Equal(new[] { "USD", "GBP", "USD", "AUD" }, new[] {
				CommonConstants.GetCurrencyForEbaySite(EbaySite.US), CommonConstants.GetCurrencyForEbaySite(EbaySite.UK),
				CommonConstants.GetCurrencyForEbaySite(EbaySite.USMotors), CommonConstants.GetCurrencyForEbaySite(EbaySite.AU) });

			// Null arguments are left out of the query, so the first URL has no rC, rV1, rV2 or
			// cV0. With a null id, rId still appears with an empty value, and each part that is
			// not null follows in the order rC, rV0 to rV2, then cV0.
			Assert.Equal("http://www.vendor.example/r.aspx?rId=7&rV0=a", CommonConstants.GetRedirectUrl("7", null, "a", null, null, null));
			Assert.Equal("http://www.vendor.example/r.aspx?rId=&rC=c&rV0=0&rV1=1&rV2=2&cV0=v", CommonConstants.GetRedirectUrl(null, "c", "0", "1", "2", "v"));

			// A matching host is lower-cased and cut to its last two labels with a leading dot. A
			// host that does not match, or null, gets the fixed default root instead.
			Assert.Equal(".ebay.example", CommonConstants.BuildRootDomainForCookie("Shop.Ebay.example"));
			Assert.Equal(".ebay.com", CommonConstants.BuildRootDomainForCookie("example.org"));
			Assert.Equal(".ebay.com", CommonConstants.BuildRootDomainForCookie(null));
		}

		[Fact]
		public void AuthenticationInfoRoundTripsThroughXml()
		{
			// The ten constructor arguments map one to one, in order, onto the properties compared
			// after the round trip.
			AuthenticationInfo info = new AuthenticationInfo("payer", "reg", "prod", "1.7", true, "text", 9, "canary",
				new DateTime(2027, 1, 31), new DateTime(2026, 12, 18, 10, 30, 0));
			XmlSerializer serializer = new XmlSerializer(typeof(AuthenticationInfo));
			StringWriter xml = new StringWriter();
			serializer.Serialize(xml, info);
			AuthenticationInfo back = (AuthenticationInfo)serializer.Deserialize(new StringReader(xml.ToString()));
			// Serialization must keep every field, including both DateTime values and the integer
			// description id.
			Assert.Equal(new object[] { "payer", "reg", "prod", "1.7", true, "text", 9, "canary", new DateTime(2027, 1, 31), new DateTime(2026, 12, 18, 10, 30, 0) },
				new object[] { back.PayerId, back.RegistrationId, back.ProductId, back.ProductVersion, back.Authenticated, back.Description,
					back.DescriptionId, back.Canary, back.ExpireDate, back.Today });
			// An element with no children deserializes with Authenticated at its bool default of
			// false, so it reads as not authenticated.
			Assert.False(((AuthenticationInfo)serializer.Deserialize(new StringReader("<AuthenticationInfo/>"))).Authenticated);
		}

		[Fact]
		public void AuthenticationInfoDescribesEachOutcome()
		{
			// The links built with ids 1 and 2 are the texts that some outcome descriptions are
			// expected to end with.
			string home = CommonConstants.GetRedirectUrl("1", null, null, null, null, null);
			string resubscribe = CommonConstants.GetRedirectUrl("2", null, null, null, null, null);
			// Ids 0 to 12 form the whole accepted range, and each must give non-empty text with
			// its placeholder filled. The two expired outcomes end with the second link. The other
			// ids from 2 to 6 end with the first link, and every remaining id ends with neither.
			for (int id = 0; id <= 12; id++)
			{
				string text = AuthenticationInfo.ConvertToDescription(id);
				Assert.False(string.IsNullOrEmpty(text));
				Assert.DoesNotContain("{0}", text);
				AuthenticationInfoDescription outcome = (AuthenticationInfoDescription)id;
				bool expired = outcome == AuthenticationInfoDescription.SubscriptionExpired || outcome == AuthenticationInfoDescription.SubscriptionExpiredTrial;
				bool linked = expired || (id >= 2 && id <= 6);
				Assert.Equal(linked && !expired, text.EndsWith(home));
				Assert.Equal(expired, text.EndsWith(resubscribe));
			}
			Assert.Equal("Authentication succeeded.", AuthenticationInfo.ConvertToDescription(AuthenticationInfoDescription.Success));
			// The ids just outside the range, 13 and -1, throw rather than returning a default
			// text.
			Assert.Throws<ArgumentOutOfRangeException>(() => AuthenticationInfo.ConvertToDescription(13));
			Assert.Throws<ArgumentOutOfRangeException>(() => AuthenticationInfo.ConvertToDescription(-1));
		}

		[Fact]
		public void SkuItemDescribesCodeAndLowerCasesId()
		{
			// ToString joins the description and the id with " - ". The upper-case code gets a
			// different description from its lower-case form, so the lookup sees the code as
			// given, while SkuId is stored lower-cased.
			Assert.Equal("3 Month Subscription - ai1s-3mo", new SkuItem("ai1s-3mo").ToString());
			Assert.Equal("Download category names", new SkuItem("aiaddin-category").SkuDescription);
			SkuItem upper = new SkuItem("AI1S-3MO");
			Assert.Equal("Standard Subscription", upper.SkuDescription);
			Assert.Equal("ai1s-3mo", upper.SkuId);
			// With a null description, nothing comes before the separator, and the given id is
			// still lower-cased.
			Assert.Equal(" - custom", new SkuItem("Custom", null).ToString());
		}
	}
}
