/*
 * Event data pairing an order wrapper with the data view type it relates to; the constructor
 * stores both in public fields.
 */
using System;

using normeto.opti.utilities;


namespace normeto.libs
{
    public class OrderUpdatedEventArgs : EventArgs
    {
        public orderWrapper orderWrap;
        public NORMETOAdmin.DataViewType dataViewType;

        public OrderUpdatedEventArgs(orderWrapper orderWrap, NORMETOAdmin.DataViewType dataViewType)
        {
            this.orderWrap = orderWrap;
            this.dataViewType = dataViewType;
        }
    }

}
