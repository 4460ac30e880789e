/*
 * Plain data classes describing a kiosk's text, behaviour flags, links and indexed options, where
 * each option can carry raw image bytes.
 */
using normeto.opti.utilities;

namespace normeto.libs
{
	public class Kiosk
	{
		public string title;
		public string hipaa;
		public bool requireSig;
		public bool signIn;
		public bool keypad;
		public bool standard;

		public KioskLink[] links;
		public KioskOption[] options;
	}

	public class KioskOption
	{
		public int index;
		public bool enabled;
		public string title;
		public byte[] image;
	}
}
