/*
 * Pairs a product SKU code with a human-readable description and formats the two for display. The
 * one-argument constructor derives the description from the code using the PRODUCT_SKU_*
 * descriptions in CommonConstants. The two-argument constructor takes both values as given. SkuId
 * is always read back lower-cased, whatever was stored.
 */
using System;

namespace Certes.AuctionIntelligence.Common
{
    public struct SkuItem
    {
        #region Members
        string _skuId;
        string _skuDescription;

        /// <summary>
        /// Lower-cases on every read, so a stored "AI1S" reads as "ai1s". A null id, including that
        /// of a default-constructed struct, makes the getter throw.
        /// </summary>
        public string SkuId
        {
            get { return this._skuId.ToLower(); }
            set { this._skuId = value; }
        }

        public string SkuDescription
        {
            get { return this._skuDescription; }
            set { this._skuDescription = value; }
        }
        #endregion
        #region Constructor
        /// <summary>
        /// Matches id exactly and case-sensitively against literals equal to the PRODUCT_SKU_*
        /// codes. Any other id, including null or an upper-case variant, gets the standard
        /// subscription description.
        /// </summary>
        public SkuItem(string id)
        {
            this._skuId = id;

            switch(id)
            {
                case "aiaddin-image":
                    {
                        this._skuDescription = CommonConstants.PRODUCT_SKU_ADDIN_DESCRIPTION_AUCTIONIMAGE;
                        break;
                    }

                case "aiaddin-category":
                    {
                        this._skuDescription = CommonConstants.PRODUCT_SKU_ADDIN_DESCRIPTION_CATEGORY;
                        break;
                    }

                case "aiaddin-usmotors":
                    {
                        this._skuDescription = CommonConstants.PRODUCT_SKU_ADDIN_DESCRIPTION_AUCTIONAUTOITEMSPECIFICS;
                        break;
                    }

                case "ai1s-asr":
                    {
                        this._skuDescription = CommonConstants.PRODUCT_SKU_SUBSCRIBE_ASR_DESCRIPTION;
                        break;
                    }

                case "ai1s-tprweb":
                    {
                        this._skuDescription = CommonConstants.PRODUCT_SKU_SUBSCRIBE_TPRWEB_DESCRIPTION;
                        break;
                    }

                case "ai1s-oaa":
                    {
                        this._skuDescription = CommonConstants.PRODUCT_SKU_SUBSCRIBE_DESCRIPTION_OAA;
                        break;
                    }

                case "ai1s-3mo":
                    {
                        this._skuDescription = CommonConstants.PRODUCT_SKU_SUBSCRIBE_DESCRIPTION_3MO;
                        break;
                    }

                case "ai1s-6mo":
                    {
                        this._skuDescription = CommonConstants.PRODUCT_SKU_SUBSCRIBE_DESCRIPTION_6MO;
                        break;
                    }

                case "ai1s-12mo":
                    {
                        this._skuDescription = CommonConstants.PRODUCT_SKU_SUBSCRIBE_DESCRIPTION_12MO;
                        break;
                    }

                case "ai1s-vl":
                    {
                        this._skuDescription = CommonConstants.PRODUCT_SKU_SUBSCRIBE_DESCRIPTION_VL;
                        break;
                    }

                case "ai1s":
                default:
                    {
                        this._skuDescription = CommonConstants.PRODUCT_SKU_SUBSCRIBE_DESCRIPTION;
                        break;
                    }
            }
        }

        /// <summary>
        /// Stores both values unchecked; no lookup or lower-casing happens until SkuId is read.
        /// </summary>
        public SkuItem(string id, string description)
        {
            this._skuId = id;
            this._skuDescription = description;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Formats as description, spaced dash, id; new SkuItem("ai1s-3mo") gives "3 Month
        /// Subscription - ai1s-3mo". A null description contributes nothing.
        /// </summary>
        public override string ToString()
        {
            return System.Convert.ToString(this.SkuDescription) + CommonConstants.TEXT_SPACER_DASH + System.Convert.ToString(this.SkuId);
        }
        #endregion
    }
}
