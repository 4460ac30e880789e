/*
 * Two plain data holders for a kiosk wizard: one for overall settings and a button map, one for a
 * single page's kind, texts and choices.
 */
using System.Collections.Generic;
using System.Windows.Forms;
namespace Insight3
{
	#region Kiosk Wizard Classes

	public class KioskWizardConfigWrapper
	{
		public bool useCrystalBlue;
		public string splashString;
		public Dictionary<normeto.libs.KioskButtonLink, normeto.libs.KioskCustomButton> mainButtonDictionary;

		public KioskWizardConfigWrapper()
		{
			this.useCrystalBlue = false;
			this.splashString = null;
			// Starts empty, not null, so callers can add buttons straight away.
			this.mainButtonDictionary = new Dictionary<normeto.libs.KioskButtonLink, normeto.libs.KioskCustomButton>();
		}
	}

	public class KioskWizardPageWrapper
	{
		public KioskWizardPageType type;
		public string topText;
		public string defaultText;
		public string[] options;

		/// <summary>
		/// Default text and options stay null when omitted, so readers must check them.
		/// </summary>
		public KioskWizardPageWrapper(KioskWizardPageType _type, string _topText, string _defaultText = null, string[] options = null)
		{
			this.type = _type;
			this.topText = _topText;
			this.defaultText = _defaultText;
			this.options = options;
		}
	}

	#endregion
}
