// Stand-in for DIV's soft lens order service client, which is not in this checkout: its address and messages are
// unknown here, so every order is refused.
using System;

namespace normeto.opti.divopt
{
    public partial class SoftLensOrder
    {
        /// <summary>
        /// Creates the order at DIV; the response's StatusCode is 200 and its SoftLensOrder carries DIV's order
        /// number when it was taken. Here it is never taken, so the requests stay batched.
        /// </summary>
        public CreateOrderResponse Create(CreateOrderRequest request)
        {
            CreateOrderResponse response = new CreateOrderResponse();
            response.StatusCode = 503;
            response.Message = "The DIV order service client is not part of this build.";
            return response;
        }
    }
}
