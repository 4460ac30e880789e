/*
 * Accumulates inventory totals such as amounts, cost, profit and quantities, and derives a margin
 * percentage from them. addStats adds another instance's counters into this one and then rebuilds
 * margin from the merged totals.
 */
namespace normeto.libs
{
    public class InventoryStats
    {
        public long amt_tot = 0;
        public long pat_tot = 0;
        public long ins_tot = 0;
        public long cost = 0;
        public long profit = 0;
        public long aveProfit = 0;
        public int quantSold = 0;
        public int quantAvail = 0;
        public int reOrder = 0;
        public double margin = 0;
        public double percentTotal = 0;

        public InventoryStats()
        {
        }

        public void addStats(InventoryStats stats)
        {
            // A null argument leaves every total and the margin unchanged.
            if (stats == null) return;
            amt_tot += stats.amt_tot;
            pat_tot += stats.pat_tot;
            ins_tot += stats.ins_tot;
            cost += stats.cost;
            profit += stats.profit;
            aveProfit += stats.aveProfit;
            quantSold += stats.quantSold;
            quantAvail += stats.quantAvail;
            reOrder += stats.reOrder;
            percentTotal += stats.percentTotal;
            // Margin is recomputed from the summed totals rather than added. For example, profit
            // 25 over amt_tot 100 gives 25.
            calculateMargin();
        }

        public void calculateMargin()
        {
            // A zero amt_tot sets margin to 0 rather than letting the double division produce NaN
            // or infinity.
            if (amt_tot != 0)
                margin = ((double)profit / (double)amt_tot) * 100;
            else
                margin = 0;
        }
    }
}
