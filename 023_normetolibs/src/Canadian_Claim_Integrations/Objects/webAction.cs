/*
 * Lets a webActionType be set and read by its description text, converting with
 * GetValueFromDescription on set and MeldeVo.GetEnumDescription on get.
 */
using System.ComponentModel;
using normeto.opti.utilities;
using System.Windows.Forms;

namespace normeto.libs.Canadian_Claim_Integrations.Objects
{
    public class webAction
    {
        private webActionType type;

        public webAction() { }

        public webAction(string desc) {
            Description = desc;
        }

        public string Description
        {
            get { return MeldeVo.GetEnumDescription(type); }
            set { type = value.GetValueFromDescription<webActionType>(); }
        }

    }


}
