/*
 * Shared constants for the whole program, plus small helpers that convert between EbaySite values,
 * site strings and currencies. ConvertToEbaySiteString and ConvertToEbaySiteEnum are inverse
 * mappings over the same constant strings. GetCurrencyForEbaySite reads localised text through
 * ResourceLoader. GetRedirectUrl builds query strings on SERVER_REDIRECT_URL, and
 * AuthenticationInfo uses it to put links into messages. Static fields such as TEXT_PASSWORD_CHAR
 * are computed once, when the class is first touched.
 */
using System;
using System.Text;
using Certes.Util;
using Certes.AuctionIntelligence.Common.ResX;

namespace Certes.AuctionIntelligence.Common
{
    public class CommonConstants
    {
        #region Members
        public const string EMAIL_ADDRES_DEFAULT        = "info@vendor.example";
        public const string EMAIL_ADDRES_IPN_SELLER     = "ebay@vendor.example";
        public const string EMAIL_ADDRES_ABUSE          = "abuse@vendor.example";
        public const string EMAIL_ADDRES_SUPPORT        = "info@vendor.example";

        public const string SMTP_SERVER  = "mail.vendor.example";

        public static  Version PRODUCT_MIN_VERSION_SUBSCRIBE     = new Version(1,7,2801,0);

        public const   string PRODUCT_SKU__TABLE        = "SkuTable";

        /// <summary>
        /// These SKU codes are repeated as string literals in SkuItem's constructor switch, which
        /// does not reference these constants. A code changed here must also be changed there, or
        /// that SKU falls back to the standard subscription description.
        /// </summary>
        public const   string PRODUCT_SKU_SUBSCRIBE     = "ai1s";
        public const   string PRODUCT_SKU_SUBSCRIBE_DESCRIPTION = "Standard Subscription";

        public const   string PRODUCT_SKU_SUBSCRIBE_3MO  = "ai1s-3mo";
        public const   string PRODUCT_SKU_SUBSCRIBE_DESCRIPTION_3MO = "3 Month Subscription";

        public const   string PRODUCT_SKU_SUBSCRIBE_6MO  = "ai1s-6mo";
        public const   string PRODUCT_SKU_SUBSCRIBE_DESCRIPTION_6MO = "6 Month Subscription";

        public const   string PRODUCT_SKU_SUBSCRIBE_12MO = "ai1s-12mo";
        public const   string PRODUCT_SKU_SUBSCRIBE_DESCRIPTION_12MO = "12 Month Subscription";

        public const   string PRODUCT_SKU_SUBSCRIBE_TPRWEB = "ai1s-tprweb";
        public const   string PRODUCT_SKU_SUBSCRIBE_TPRWEB_DESCRIPTION = "TPRWeb Subscription";

        public const   string PRODUCT_SKU_SUBSCRIBE_ASR = "ai1s-asr";
        public const   string PRODUCT_SKU_SUBSCRIBE_ASR_DESCRIPTION = "AuctionSoftwareReview Subscription";

        public const   string PRODUCT_SKU_SUBSCRIBE_OAA = "ai1s-oaa";
        public const   string PRODUCT_SKU_SUBSCRIBE_DESCRIPTION_OAA = "OAAcademy Subscription";

        public const   string PRODUCT_SKU_SUBSCRIBE_VL = "ai1s-vl";
        public const   string PRODUCT_SKU_SUBSCRIBE_DESCRIPTION_VL = "Volume Licensing Subscription";

        public const   string PRODUCT_SKU_ADDIN__TABLE      = "AddinTable";

        public const   string PRODUCT_SKU_ADDIN_AUCTIONIMAGE= "aiaddin-image";
        public const   string PRODUCT_SKU_ADDIN_DESCRIPTION_AUCTIONIMAGE= "Download auction images";

        public const   string PRODUCT_SKU_ADDIN_CATEGORY    = "aiaddin-category";
        public const   string PRODUCT_SKU_ADDIN_DESCRIPTION_CATEGORY= "Download category names";

        public const   string PRODUCT_SKU_ADDIN_AUCTIONAUTOITEMSPECIFICS = "aiaddin-usmotors";
        public const   string PRODUCT_SKU_ADDIN_DESCRIPTION_AUCTIONAUTOITEMSPECIFICS = "In-depth eBayMotors.com analysis";

        public const   string CONFIG_FILENAME__TABLE        = "ConfigFilenameTable";
        public const   string CONFIG_FILENAME__TABLE_COL_FILE = "Filename";
        public const   string CONFIG_FILENAME__TABLE_COL_VERSION = "Version";
        public const   string CONFIG_FILENAME__TABLE_COL_SCRAPERTYPE = "ScraperType";
        public const   string CONFIG_FILENAME__TABLE_COL_EBAYSITE = "EbaySite";

        /// <summary>
        /// Each name has one {0} placeholder to fill with string.Format before use; formatting
        /// CONFIG_FILENAME_LOGIN with "x" gives "Login(x).xml".
        /// </summary>
        public const   string CONFIG_FILENAME_AUCTION       = "AuctionScraperConfig({0}).xml";
        public const   string CONFIG_FILENAME_SEARCH        = "SearchScraperConfig({0}).xml";
        public const   string CONFIG_FILENAME_BIDHISTORY    = "BidHistoryScraperConfig({0}).xml";
        public const   string CONFIG_FILENAME_LOGIN         = "Login({0}).xml";
        public const   string CONFIG_FILENAME_AUCTIONIMAGE  = "AuctionImageScraperConfig({0}).xml";
        public const   string CONFIG_FILENAME_CATEGORY      = "CategoryScraperConfig({0}).xml";
        public const   string CONFIG_FILENAME_AUCTIONAUTOITEMSPECIFICS      = "AuctionAutoItemSpecificsScraperConfig({0}).xml";

        public const string SERVER_HOSTNAME = "vendor.example";
        public const string SERVER_HOSTNAME_SUBDOMAIN_WWW = "www.";



        public const string SERVER_BASE_URL  = "http://www.vendor.example/";
        public const string SERVER_APPLICATION_URL  = "http://www.vendor.example/AuctionIntelligence/Server/";
        public const string SERVER_REDIRECT_URL  = "http://www.vendor.example/r.aspx";
        public const string SERVER_AUTHENTICATE_URL = "http://www.vendor.example/AuctionIntelligence/Server/security/authenticator.asmx";
        public const string SERVER_SERVICES_URL = "http://www.vendor.example/AuctionIntelligence/Server/services.asmx";

        public const string SERVER_RESOURCES_URL = "http://www.vendor.example/AuctionIntelligence/Server/resources/{0}";

        /// <summary>
        /// Zero-padded 24-hour format, so every formatted value is 19 characters long and text
        /// order matches time order.
        /// </summary>
        public const string DATETIME_FORMAT = "yyyy-MM-dd HH:mm:ss";

        public const   string COLOR_EBAY_RED      = "#ff0000";
        public const   string COLOR_EBAY_BLUE     = "#000099";
        public const   string COLOR_EBAY_GREEN    = "#99cc00";
        public const   string COLOR_EBAY_YELLOW   = "#ffcc00";
        public const   string COLOR_EBAY_LIGHT_YELLOW = "#FFE682";
        public const   string COLOR_EBAY_LIGHT_BLUE = "#CCCCFF";
        public const   string COLOR_BLACK   = "#000000";

        public const   string URL_QUERYSTRING_START_DELIM   = "?";
        public const   string URL_QUERYSTRING_PARAM_DELIM  = "&";
        
        public const   string COMMA         = ",";
        public const   string DQUOTE        = "\"";
        public const   string TEXT_SPACER_SPACE = " ";
        public const   string TEXT_SPACER_DASH = " - ";

        /// <summary>
        /// , cvs seperator
        /// </summary>
        public const   string CSV_SEPERATOR         = ",";
        public const   string CSV_APOSTROPHE        = "'";
        

        public static string FILE_DIR_SEPARATOR     = System.Convert.ToString(System.IO.Path.DirectorySeparatorChar);

        /// <summary>
        /// Multi-character delimiter, so splitting a joined list needs a string separator rather
        /// than a single char.
        /// </summary>
        public static string LIST_SEPERATOR = ";#;";

        /// <summary>
        /// Set once during type initialisation by GetTextPasswordChar: the bullet character by
        /// default, or an asterisk when OperatingSystemEx reports IsWin9x.
        /// </summary>
        public static char TEXT_PASSWORD_CHAR = GetTextPasswordChar();

        public const string HTTP_DIR_SEPARATOR = "/";
        #endregion
        #region Private Functions

        private static char GetTextPasswordChar()
        {
            OperatingSystemEx o = new OperatingSystemEx();

            char c = '●';

            if (o.IsWin9x)
                c = '*';

            return c;
        }

        #endregion

        // sql
        #region sql test
        public const string SQL_SA_USERNAME = "sa";
        public const string SQL_SA_PASSWORD = "<SQL_SA_PASSWORD>";

        /// <summary>
        /// SQL_INSTANCE_SEPARATOR joins a server name and an instance name into the server\instance
        /// form used for named SQL Server instances.
        /// </summary>
        public const string SQL_DEFAULT_INSTANCE = "AuctionI";
        public const string SQL_DEFAULT_DATABASE = "AIData";
        public const string SQL_INSTANCE_SEPARATOR = "\\";
        #endregion

        #region Utilities

        #region eBay Site

        public const string EBAY_SITE_US = "ebay.com";
        public const string EBAY_SITE_UK = "ebay.co.uk";
        public const string EBAY_SITE_USMOTORS = "ebaymotors.com";
        public const string EBAY_SITE_DE = "ebay.de";
        public const string EBAY_SITE_AU = "ebay.com.au";


        /// <summary>
        /// EbaySite.US and any value without its own case fall through to EBAY_SITE_US.
        /// </summary>
        public static string ConvertToEbaySiteString(EbaySite site)
        {
            string str = string.Empty;

            switch(site)
            {
                case EbaySite.UK:
                    {
                        str = EBAY_SITE_UK;
                        break;
                    }
 
                case EbaySite.USMotors:
                    {
                        str = EBAY_SITE_USMOTORS;
                        break;
                    }
 
                case EbaySite.AU:
                    {
                        str = EBAY_SITE_AU;
                        break;
                    }

                case EbaySite.US:
                default:
                    {
                        str = EBAY_SITE_US;
                        break;
                    }
            }

            return str;
        }

        /// <summary>
        /// The string comparison is exact and case-sensitive. Null, unknown or differently cased
        /// input yields EbaySite.US, so the method never throws; EBAY_SITE_UK, for example, returns
        /// EbaySite.UK.
        /// </summary>
        public static EbaySite ConvertToEbaySiteEnum(string site)
        {
            EbaySite ebaySite = EbaySite.US;

            if(site == EBAY_SITE_US)
            {
                ebaySite = EbaySite.US;
            }
            else if(site == EBAY_SITE_UK)
            {
                ebaySite = EbaySite.UK;
            }
            else if(site == EBAY_SITE_USMOTORS)
            {
                ebaySite = EbaySite.USMotors;
            }
            else if(site == EBAY_SITE_AU)
            {
                ebaySite = EbaySite.AU;
            }
            else
            {
                ebaySite = EbaySite.US;
            }

            return ebaySite;
        }

        /// <summary>
        /// Returns the site strings in the fixed order AU, UK, US, USMotors. Each one comes from
        /// ConvertToEbaySiteString, so the list follows that mapping.
        /// </summary>
        public static object[] GetEbaySiteList()
        {
            object[] l = new object[4];

            l[0] = CommonConstants.ConvertToEbaySiteString(EbaySite.AU);
            l[1] = CommonConstants.ConvertToEbaySiteString(EbaySite.UK);
            l[2] = CommonConstants.ConvertToEbaySiteString(EbaySite.US);
            l[3] = CommonConstants.ConvertToEbaySiteString(EbaySite.USMotors);

            return l;
        }

        #endregion

        #region Currency

        /// <summary>
        /// Reads the IntlResources key EbayCurrency.&lt;code&gt; for the current UI culture, and
        /// USMotors shares the US key. ResourceManager.GetString returns null for an absent key, so
        /// the result can be null.
        /// </summary>
        public static string GetCurrencyForEbaySite(EbaySite site)
        {
            string str = string.Empty;

            switch(site)
            {
                case EbaySite.UK:
                    {
                        str = ResourceLoader.IntlResources.GetString("EbayCurrency.UK");
                        break;
                    }
 
                case EbaySite.USMotors:
                    {
                        str = ResourceLoader.IntlResources.GetString("EbayCurrency.US");
                        break; 
                    }
 
                case EbaySite.AU:
                    {
                        str = ResourceLoader.IntlResources.GetString("EbayCurrency.AU");
                        break;
                    }

                case EbaySite.US:
                default:
                    {
                        str = ResourceLoader.IntlResources.GetString("EbayCurrency.US");
                        break;
                    }
            }

            return str;
        }

        #endregion

        #region Google

        public const string GOOGLE_AD_CHANNEL_RIGHTVERTICAL = "<AD_CHANNEL_ID>";

        #endregion
        #endregion
        #region Methods
        /// <summary>
        /// Starts with SERVER_REDIRECT_URL and ?rId=, then appends rC, rV0, rV1, rV2 and cV0 in
        /// that order, each behind &amp; and only when not null. Example: rId "7", rV0 "a" and the
        /// others null give the redirect URL plus ?rId=7&amp;rV0=a.
        /// </summary>
        public static string GetRedirectUrl(string rId, string rC, string rV0, string rV1, string rV2, string cV0)
        {
            StringBuilder sb = new StringBuilder(SERVER_REDIRECT_URL);

            sb.Append(URL_QUERYSTRING_START_DELIM);

            // rId is always written; a null rId leaves ?rId= empty because StringBuilder.Append
            // ignores a null string.
            sb.Append("rId=");
            sb.Append(rId);

            if(rC != null)
            {
                sb.Append(URL_QUERYSTRING_PARAM_DELIM);
                sb.Append("rC=");
                sb.Append(rC);
            }

            if(rV0 != null)
            {
                sb.Append(URL_QUERYSTRING_PARAM_DELIM);
                sb.Append("rV0=");
                sb.Append(rV0);
            }

            if(rV1 != null)
            {
                sb.Append(URL_QUERYSTRING_PARAM_DELIM);
                sb.Append("rV1=");
                sb.Append(rV1);
            }

            if(rV2 != null)
            {
                sb.Append(URL_QUERYSTRING_PARAM_DELIM);
                sb.Append("rV2=");
                sb.Append(rV2);
            }

            if(cV0 != null)
            {
                sb.Append(URL_QUERYSTRING_PARAM_DELIM);
                sb.Append("cV0=");
                sb.Append(cV0);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Keeps everything from the last "ebay" in the lower-cased host and prefixes a dot, so the
        /// cookie covers that domain and its subdomains. Example: "Shop.Ebay.example" lower-cases
        /// to "shop.ebay.example", the match is at index 5, and the result is ".ebay.example".
        /// </summary>
        public static string BuildRootDomainForCookie(string host)
        {
            string newHost = ".";

            try
            {
                // A null host throws on ToLower. A host without "ebay", including an empty one,
                // gives index -1, which Substring rejects. Both cases land in the catch and return
                // the dot-prefixed EBAY_SITE_US.
                newHost = newHost + host.ToLower().Substring(host.ToLower().LastIndexOf("ebay"));
            }
            catch(Exception)
            {
                // just set it to default, always works
                newHost = newHost + CommonConstants.EBAY_SITE_US;
            }

            return newHost;
        }
        #endregion
    }
}
