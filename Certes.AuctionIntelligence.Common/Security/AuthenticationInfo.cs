/*
 * Carries the result of a licence authentication check as an XML-serialisable record and turns
 * outcome codes into localised user messages. Every public field is written as an XML element, so
 * renaming a field changes the XML element name. DescriptionId holds an
 * AuthenticationInfoDescription value as an int, which ConvertToDescription maps to text from the
 * IntlResources set. Failure outcomes embed a link built by CommonConstants.GetRedirectUrl, so
 * their resource text acts as a format string.
 */
using System;
using System.Xml.Serialization;
using Certes.AuctionIntelligence.Common.ResX;

namespace Certes.AuctionIntelligence.Common.Security
{
    #region AuthenticationInfo
    [Serializable()]
    public class AuthenticationInfo
    {
        #region Members

        // Elements
        [XmlElement]
        public string PayerId                       = null;

        [XmlElement]
        public string RegistrationId                = null;

        [XmlElement]
        public string ProductId                     = null;

        [XmlElement]
        public string ProductVersion                = null;

        /// <summary>
        /// Defaults to false, so XML that lacks this element deserialises as not authenticated.
        /// </summary>
        [XmlElement]
        public bool   Authenticated                 = false;

        [XmlElement]
        public string Description                   = null;

        /// <summary>
        /// Numeric AuthenticationInfoDescription value; 0 is UNINITIALIZED, the value when nothing
        /// is set.
        /// </summary>
        [XmlElement]
        public int    DescriptionId                 = 0;

        [XmlElement]
        public string Canary                        = null;

        /// <summary>
        /// Starts as DateTime.MinValue until a value is supplied.
        /// </summary>
        [XmlElement]
        public DateTime ExpireDate                  = DateTime.MinValue;

        /// <summary>
        /// Read from the local clock whenever an instance is created, including just before
        /// XmlSerializer overwrites it. The full constructor replaces it with the caller's value.
        /// </summary>
        [XmlElement]
        public DateTime Today                       = DateTime.Now;

        #endregion

        #region Constructor

        /// <summary>
        /// Copies every argument into the matching field without validation. descriptionId should
        /// be an AuthenticationInfoDescription value so that ConvertToDescription can map it.
        /// </summary>
        public AuthenticationInfo (  string payerId,
                                     string registrationId,
                                     string productId,
                                     string productVersion,
                                     bool   authenticated,
                                     string description,
                                     int    descriptionId,
                                     string canary,
                                     DateTime expire,
                                     DateTime today
                                  )
        {
            this.PayerId                = payerId;
            this.RegistrationId         = registrationId;
            this.ProductId              = productId;
            this.ProductVersion         = productVersion;
            this.Authenticated          = authenticated;
            this.Description            = description;
            this.DescriptionId          = descriptionId;
            this.Canary                 = canary;
            this.ExpireDate             = expire;
            this.Today                  = today;
        }

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor; the field initialisers supply
        /// the defaults.
        /// </summary>
        public AuthenticationInfo () 
        {
        }
 
        #endregion

        #region Static Functions

        /// <summary>
        /// Casts the int straight to the enum without a range check, so the enum overload decides.
        /// Values 0 to 12 map to text, and anything else, such as -1 or 13, throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static string ConvertToDescription(int id)
        {
            return AuthenticationInfo.ConvertToDescription((AuthenticationInfoDescription)id);
        }

        /// <summary>
        /// Reads the message under the key AuthenticationInfoDescription.&lt;name&gt;. Outcomes
        /// that send the user elsewhere fill {0} with a redirect link. The home-page id serves
        /// black-list, invalid product or registration, new version and SAIsNotValidUser; the
        /// resubscribe id serves both expiry cases.
        /// </summary>
        public static string ConvertToDescription(AuthenticationInfoDescription id)
        {
            string str = null;

            switch(id)
            {
                case AuthenticationInfoDescription.UNINITIALIZED:
                {
                    str = ResourceLoader.IntlResources.GetString("AuthenticationInfoDescription.UNINITIALIZED");

                    break;
                }

                case AuthenticationInfoDescription.AutoAuthenticationEnabled:
                {
                    str = ResourceLoader.IntlResources.GetString("AuthenticationInfoDescription.AutoAuthenticationEnabled");
                        
                    break;
                }

                case AuthenticationInfoDescription.BlackListDescription:
                {
                    str = ResourceLoader.IntlResources.GetString("AuthenticationInfoDescription.BlackListDescription");
                    // The resource text is used as a composite format string. A missing key gives
                    // null, and string.Format then throws ArgumentNullException; stray braces in
                    // the text cause FormatException.
                    str = string.Format(str, CommonConstants.GetRedirectUrl(ResourceLoader.Resources.GetString("RedirectId.HomePageUrl"), null, null, null, null, null));
                        
                    break;
                }

                case AuthenticationInfoDescription.InvalidProductInfo:
                {
                    str = ResourceLoader.IntlResources.GetString("AuthenticationInfoDescription.InvalidProductInfo");
                    str = string.Format(str, CommonConstants.GetRedirectUrl(ResourceLoader.Resources.GetString("RedirectId.HomePageUrl"), null, null, null, null, null));
                        
                    break;
                }

                case AuthenticationInfoDescription.InvalidRegistrationInfo:
                {
                    str = ResourceLoader.IntlResources.GetString("AuthenticationInfoDescription.InvalidRegistrationInfo");
                    str = string.Format(str, CommonConstants.GetRedirectUrl(ResourceLoader.Resources.GetString("RedirectId.HomePageUrl"), null, null, null, null, null));

                    break;
                }

                case AuthenticationInfoDescription.NewVersionRequired:
                {
                    str = ResourceLoader.IntlResources.GetString("AuthenticationInfoDescription.NewVersionRequired");
                    str = string.Format(str, CommonConstants.GetRedirectUrl(ResourceLoader.Resources.GetString("RedirectId.HomePageUrl"), null, null, null, null, null));
                        
                    break;
                }

                case AuthenticationInfoDescription.SAIsNotValidUser:
                {
                    str = ResourceLoader.IntlResources.GetString("AuthenticationInfoDescription.SAIsNotValidUser");
                    str = string.Format(str, CommonConstants.GetRedirectUrl(ResourceLoader.Resources.GetString("RedirectId.HomePageUrl"), null, null, null, null, null));
                        
                    break;
                }

                case AuthenticationInfoDescription.SubscriptionExpired:
                {
                    str = ResourceLoader.IntlResources.GetString("AuthenticationInfoDescription.SubscriptionExpired");
                    str = string.Format(str, CommonConstants.GetRedirectUrl(ResourceLoader.Resources.GetString("RedirectId.ResubscribeToAuctionIntelligence"), null, null, null, null, null));
                        
                    break;
                }

                case AuthenticationInfoDescription.SubscriptionExpiredTrial:
                {
                    str = ResourceLoader.IntlResources.GetString("AuthenticationInfoDescription.SubscriptionExpiredTrial");
                    str = string.Format(str, CommonConstants.GetRedirectUrl(ResourceLoader.Resources.GetString("RedirectId.ResubscribeToAuctionIntelligence"), null, null, null, null, null));
                        
                    break;
                }
  
                // Success and the other unlinked outcomes are returned unformatted, so any braces
                // in their text appear literally.
                case AuthenticationInfoDescription.Success:
                {
                    str = ResourceLoader.IntlResources.GetString("AuthenticationInfoDescription.Success");
                        
                    break;
                }

                case AuthenticationInfoDescription.SuccessTrial:
                {
                    str = ResourceLoader.IntlResources.GetString("AuthenticationInfoDescription.SuccessTrial");
                        
                    break;
                }

                case AuthenticationInfoDescription.WhiteListDescription:
                {
                    str = ResourceLoader.IntlResources.GetString("AuthenticationInfoDescription.WhiteListDescription");
                        
                    break;
                }

                case AuthenticationInfoDescription.InvalidRegistrationInfoAddin:
                {
                    str = ResourceLoader.IntlResources.GetString("AuthenticationInfoDescription.InvalidRegistrationInfoAddin");
                    
                    break;
                }

                default:
                {
                    // Reached for integers outside the declared enum range, which the int overload
                    // passes through unchanged.
                    throw new ArgumentOutOfRangeException("id", id, "id must be a valid AuthenticationInfoDescription");
                }
  
            }

            // Can be null when an unformatted key is missing, since GetString returns null for
            // absent keys.
            return str;
        }

        #endregion
  }
  #endregion
}
