/*
 * Holds one service grid taken from a reply: its name, its status and one set of option-code
 * values. The constructor creates that OptionCode so parsing can write option fields straight into
 * it.
 */
using System;

namespace NORMETO.VSP
{
    public class Grid
    {
        private String _serviceGridName;
        private String _serviceGridStatus;

        private OptionCode _optionCodes;

        public String ServiceGridName
        {
            get { return _serviceGridName; }
            set { _serviceGridName = value; }
        }

        public String ServiceGridStatus
        {
            get { return _serviceGridStatus; }
            set { _serviceGridStatus = value; }
        }

        public OptionCode OptionCodes
        {
            get { return _optionCodes; }
            set { _optionCodes = value; }
        }

        public Grid()
        {
            this.OptionCodes = new OptionCode();
        }
    }
}
