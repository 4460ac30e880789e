/*
 * Widens a WPF ComboBox to fit its widest item. It opens the drop-down once through UI Automation
 * so the item containers get generated, measures each item, sets the width, then closes the
 * drop-down again.
 */
using System;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace ElteVel._WPF
{
    public static class ComboBoxExtensionMethods
    {
        public static void SetWidthFromItems(this ComboBox comboBox)
        {
            // Added to the widest measured item: a widest item of 120 gives a width of 139.
            double comboBoxWidth = 19;
            ComboBoxAutomationPeer peer = new ComboBoxAutomationPeer(comboBox);
            IExpandCollapseProvider expandCollapseProvider =
                (IExpandCollapseProvider)peer.GetPattern(PatternInterface.ExpandCollapse);

            EventHandler eventHandler = null;

            // The handler is attached to both events because either the drop-down opening or the
            // container generation can finish last. It acts only once both hold, then detaches
            // itself so the width is set a single time.
            eventHandler = new EventHandler(delegate
            {
                if (comboBox.IsDropDownOpen && comboBox.ItemContainerGenerator.Status == GeneratorStatus.ContainersGenerated)
                {
                    double maxItemWidth = 0;

                    foreach (var item in comboBox.Items)
                    {
                        ComboBoxItem comboBoxItem = comboBox.ItemContainerGenerator.ContainerFromItem(item) as ComboBoxItem;

                        // Measuring with unlimited space gives each item's natural width, whatever
                        // the current combo width is.
                        comboBoxItem.Measure(new System.Windows.Size(double.PositiveInfinity, double.PositiveInfinity));
                        if (comboBoxItem.DesiredSize.Width > maxItemWidth)
                        {
                            maxItemWidth = comboBoxItem.DesiredSize.Width;
                        }
                    }
                    comboBox.Width = comboBoxWidth + maxItemWidth;

                    //detach the eventhanler because we're doing this setup only once, 
                    //after that drop-down is opened and closed by the user, the width will be the same
                    comboBox.ItemContainerGenerator.StatusChanged -= eventHandler;
                    comboBox.DropDownOpened -= eventHandler;
                    expandCollapseProvider.Collapse();
                }
            });

            comboBox.ItemContainerGenerator.StatusChanged += eventHandler;
            comboBox.DropDownOpened += eventHandler;
            // Opening the drop-down starts container generation and raises DropDownOpened, which
            // triggers the handler.
            expandCollapseProvider.Expand();
        }
    }
}
