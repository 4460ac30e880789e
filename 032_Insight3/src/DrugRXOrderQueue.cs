using System;
using System.Collections.Generic;
using normeto.libs;

namespace Insight3
{
    /// <summary>
    /// The kinds of order the DrugRX queue takes.
    /// </summary>
    public enum OrderType { Misc }

    /// <summary>
    /// How a PDF put on the DrugRX queue is to be inked.
    /// </summary>
    public enum InkToPdfOption { Handwritten }

    /// <summary>
    /// A PDF file queued for DrugRX, with how it is to be inked.
    /// </summary>
    public class DrugRXInkPDF
    {
        public string fileName;
        public InkToPdfOption option;

        public DrugRXInkPDF(string fileName, InkToPdfOption option)
        {
            this.fileName = fileName;
            this.option = option;
        }
    }

    /// <summary>
    /// The orders queued for DrugRX in this session, in the order they were added.
    /// </summary>
    public class DrugRXOrderQueue
    {
        private readonly List<KeyValuePair<OrderType, object>> orders = new List<KeyValuePair<OrderType, object>>();

        public void AddToOrderQueue(OrderType type, object order)
        {
            lock (orders) orders.Add(new KeyValuePair<OrderType, object>(type, order));
        }
    }

    public static class DrugRXExtensions
    {
        private static readonly DrugRXOrderQueue queue = new DrugRXOrderQueue();

        /// <summary>
        /// The session's DrugRX order queue.
        /// </summary>
        public static DrugRXOrderQueue DrugRX(this NORMETOAdmin admin)
        {
            return queue;
        }
    }
}
