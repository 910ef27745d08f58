using System;
using System.Collections.Generic;
using CyroNia.common.dic;
using TalviTia.GripsNow.Interfaces;

namespace TalviTia.GripsNow.UserInterface.Controls
{
    /// <summary>
    /// This class represents information gleaned from the barcoded document id
    /// </summary>
    public class DocIdItem
    {
        // our members
        string _documentId = string.Empty;					// the passed in barcoded document id
        /// <summary>
        /// Stays null until IsValidShop finds a match, and is reset to null when no shop matches.
        /// </summary>
        ShopResponse _shopData;								// our shop
        bool _isValid = false;								// used by the SA/SF to determine if the DIC is valid
        int _refundRule = 0;                                // proper refund rule
        int _storeId = 0;                                   // store id from DIC       

        #region constructors
        //--------------------------------------------------------------------
        // the default constructor
        public DocIdItem()
        {
            /* do nothing */
        }

        // the ctor used to set the document id
        public DocIdItem(string documentId)
        {
            // Runs the DocumentId setter, so an empty or null id throws here and a valid one is
            // parsed at once.
            DocumentId = documentId;
        }

        // the ctor used to set the document id and our shop id from an existing drop-down List and update our info
        public DocIdItem(string documentId, List<ShopResponse> shopList)
        {
            // The id must be parsed first, since IsValidShop matches on the store id that parsing
            // sets.
            DocumentId = documentId;
            // The result is not kept; callers read ShopData, which is null when no shop matched.
            IsValidShop(shopList);
        }
        #endregion

        #region public properities
        //-------------------------------------------------------------------
        public string DocumentId
        {
            get { return _documentId; }
            set
            {
                // if it's different, do stuff
                if (value != _documentId)
                {
                    // if it's null or empty, toss an exception
                    if (string.IsNullOrEmpty(value))
                        throw new ArgumentException("DocumentId is null or empty!");
                    // else set the member and update the rest of our info
                    _documentId = value;
                    // Only reached when the id changes, so setting the same id again does not
                    // parse it again.
                    ParseDocId();		
                }
            }
        }
        public bool IsValid
        {
            get { return _isValid; }
            set { _isValid = value; }
        }
        public int RefundRule
        {
            get { return _refundRule; }
            set { _refundRule = value; }
        }
        public int StoreId
        {
            get { return _storeId; }
            set { _storeId = value; }
        }
        public ShopResponse ShopData
        {
            get { return _shopData; }
            set { _shopData = value; }
        }
        #endregion

        #region private methods
        //----------------------------------------------------------------------
        // this method attempts to use the DIC library class to parse our document id
        void ParseDocId()
        {
            // Any failure from the DIC parser marks the item invalid instead of reaching the
            // caller.
            try
            {
                DIC dic = new DIC(_documentId, DIC.Type.CYRONIA);
                // This is set before the getters run, but the catch sets it back to false if
                // either of them throws.
                _isValid = true;
                StoreId = dic.getStore();
                _refundRule = dic.getRefundRule();
            }
            catch (Exception ex)
            {
                // StoreId and RefundRule are not reset here, so after a failed parse they keep the
                // values from the last good parse.
                _isValid = false;
                ex.ToString();
            }
        }
        #endregion

        #region public methods
        //-----------------------------------------------------------------------
        // this method tries to find the drop down shop entry that matches our store id
        public bool IsValidShop(List<ShopResponse> shopList)
        {
            // Throws if shopList is null; an empty list leaves ShopData null and returns false.
            foreach (ShopResponse shop in shopList)
            {
                // Matches on the store id's plain decimal text, so store 42 matches ShopCode "42"
                // only and not "042". The first match wins.
                if (shop.ShopCode.Equals(_storeId.ToString()))
                {
                    _shopData = shop;
                    return true;
                }
            }
            _shopData = null;
            return false;
        }
        #endregion
    }
}
