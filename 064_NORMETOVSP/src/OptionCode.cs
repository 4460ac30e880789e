/*
 * Holds the option-code values attached to a Grid: its id, its name, and its single and multi
 * costs. All are kept as the raw strings from the reply, with no parsing or checks.
 * AuthorizeMember fills them from the OCid, OCnm, OCpsc and OCpmc entries.
 */
using System;

namespace NORMETO.VSP
{
    public class OptionCode
    {

        private String _optionCodeId;
        private String _optionCodeName;
        private String _optionCodeMultiCost;
        private String _optionCodeSingleCost;


        public String OptionCodeID
        {
            get { return _optionCodeId; }
            set { _optionCodeId = value; }
        }

        public String OptionCodeName
        {
            get { return _optionCodeName; }
            set { _optionCodeName = value; }
        }


        public String OptionCodeMultiCost
        {
            get { return _optionCodeMultiCost; }
            set { _optionCodeMultiCost = value; }
        }

        public String OptionCodeSingleCost
        {
            get { return _optionCodeSingleCost; }
            set { _optionCodeSingleCost = value; }
        }

    }
}
