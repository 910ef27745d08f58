using TalviTia.GripsNow.Interfaces.Data;
using TalviTia.GripsNow.Interfaces;

namespace TalviTia.GripsNow.UserInterface
{
   /// <summary>
   /// Carries a confirmation query and lets the handler return its response.
   /// </summary>
   public class ConfirmationEventArgs
   {
      private IConfirmationRequest request = null;
      private IConfirmationResponse response = null;


      /// <summary>
      /// Standard Construktor
      /// </summary>
      /// <param name="request">for sending query</param>
      public ConfirmationEventArgs(IConfirmationRequest request)
      {
         this.request = request;
      }

      /// <summary>
      /// build standard confirmationRequest from given parameter
      /// </summary>
      /// <param name="docID">NumericDocIdentifier for query</param>
      /// <param name="shopInformation">States Country and AgencyID</param>
      public ConfirmationEventArgs(string docID, IShopInformation shopInformation)
      {
         IConfirmationRequest cr = new ConfirmationRequest();
         cr.NumericDocIdentifier = docID;
         cr.ShopInformationI = shopInformation;
         this.request = cr;
      }


      /// <summary>
      /// Get the given request
      /// </summary>
      public IConfirmationRequest ConfirmationRequest
      {
         // Read-only; the request is fixed at construction.
         get { return request; }
      }

      /// <summary>
      /// Get or Set the Response
      /// </summary>
      public IConfirmationResponse ConfirmationResponse
      {
         // Null until a handler sets the response.
         get { return response; }
         set { response = value; }
      }
     
   }
}
