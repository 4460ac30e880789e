/*
 * Holds the status of one order as read from the reply pairs of a status request, plus an Error
 * when the reply reports one. The constructor does all the parsing; the properties only expose or
 * replace the fields afterwards.
 */
using System.Collections.Generic;

namespace NORMETO.VSP
{

    public class VSPOrderStatus
    {
        private string officeId;
        private string orderId;
        private string orderType;
        private string status;
        private string orderStatusErrorCode;
        private string orderStatusErrorText;
        /// <summary>
        /// Set only when the first reply value is not "0000"; it stays null for a successful or
        /// empty reply.
        /// </summary>
        private Error error;

        /// <summary>
        /// The constructor never fills officeId; it stays null unless set through this property.
        /// </summary>
        public string OfficeId
        {
            get
            {
                return officeId;
            }

            set
            {
                officeId = value;
            }
        }

        public string OrderStatusErrorCode
        {
            get
            {
                return orderStatusErrorCode;
            }

            set
            {
                orderStatusErrorCode = value;
            }
        }

        public string OrderStatusErrorText
        {
            get
            {
                return orderStatusErrorText;
            }

            set
            {
                orderStatusErrorText = value;
            }
        }

        public string OrderId
        {
            get
            {
                return orderId;
            }

            set
            {
                orderId = value;
            }
        }

        public string OrderType
        {
            get
            {
                return orderType;
            }

            set
            {
                orderType = value;
            }
        }

        public string Status
        {
            get
            {
                return status;
            }

            set
            {
                status = value;
            }
        }

        public Error Error
        {
            get
            {
                return error;
            }

            set
            {
                error = value;
            }
        }

        /// <summary>
        /// A null or empty list leaves every field null. Otherwise the first pair decides the
        /// outcome. A value other than "0000" builds an Error from the first two values, so such a
        /// reply needs a second pair. A "0000" with nothing after it returns with all fields null.
        /// </summary>
        public VSPOrderStatus(List<VSPNameValue> values)
        {
            if (values == null || values.Count == 0)
            { }
            else if (values[0].Value != "0000")
            {
                this.Error = new Error(values[0].Value, values[1].Value);
            }
            else
            {
                if (values.Count == 1) { return; }

                // Pairs are matched by name, unknown names are ignored and a repeated name keeps
                // its last value. For example, ("ORid","123") and ("ORs","S") after the "0000"
                // pair set OrderId to "123" and Status to "S".
                foreach (VSPNameValue val in values)
                {
                    switch (val.Name)
                    {
                        case "ORid":
                            this.orderId = val.Value;
                            break;
                        case "ORtyp":
                            this.orderType = val.Value;
                            break;
                        case "ORs":
                            this.status = val.Value;
                            break;

                        case "ORecd":
                            this.orderStatusErrorCode = val.Value;
                            break;
                        case "OReds":
                            this.orderStatusErrorText = val.Value;
                            break;
                    }
                }
            }
        }

       
    }
}
