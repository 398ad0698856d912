/*
 * Event arguments that carry an incoming connector request, plain or from a gateway, fixed when
 * constructed, alongside a settable stored token.
 */
using Comm.IPConnector.Request;
using System;

namespace Comm.IPConnector
{
   public class OnRequestArgs : EventArgs
   {
      public IPConnectorRequest Request { get; private set; }
      /// <summary>
      /// Left null by the constructor until something assigns it.
      /// </summary>
      public string StoredToken { get; set; }
      public OnRequestArgs(IPConnectorRequest request)
      {
         Request = request;
      }
   }

   public class OnGatewayRequestArgs : EventArgs
   {
      public IPConnectorGatewayRequest Request { get; private set; }
      /// <summary>Duid of the gateway whose socket carried the request.</summary>
      public string GatewayIdentifier { get; set; }
      /// <summary>
      /// Null until assigned, as in OnRequestArgs; GatewayIdentifier likewise.
      /// </summary>
      public string StoredToken { get; set; }
      public OnGatewayRequestArgs(IPConnectorGatewayRequest request)
      {
         Request = request;
      }
   }
}
