/*
 * Two plain data holders for kiosk presets. One holds a preset's look: font, box, button and
 * general colors, background image, default button visuals and per-button visuals. The other holds
 * a preset's setup: name, explanation and a map from KioskButtonLink to KioskCustomButton.
 * Constructors store each argument as given, with no checks.
 */
using System.Collections.Generic;
using System.Drawing;
namespace Insight3
{
    public class KioskPresetStyleWrapper
    {
        public string name;
        public Font fontTypeToUse;
        public Color colorBoxBack;
        public Color colorBoxText;
        public Color colorButtonBack;
        public Color colorButtonText;
        public Color colorGeneralBack;
        public Color colorGeneralText;
        public Image backgroundImage;
        public normeto.libs.KioskButtonVisuals defaultButton;
        public normeto.libs.KioskButtonVisuals[] customIndividualButtons;

        /// <summary>
        /// The custom button array comes before the default button in the parameter list, the
        /// reverse of the field order.
        /// </summary>
        public KioskPresetStyleWrapper(string _name, Font _fontType, Color _boxBack, Color _boxText, Color _buttonBack, Color _buttonText, Color _generalBack, Color _generalText, Image _backgroundImage, normeto.libs.KioskButtonVisuals[] _customIndividualButtons, normeto.libs.KioskButtonVisuals _defaultButton)
        {
            this.name = _name;
            this.fontTypeToUse = _fontType;
            this.colorBoxBack = _boxBack;
            this.colorBoxText = _boxText;
            this.colorButtonBack = _buttonBack;
            this.colorButtonText = _buttonText;
            this.colorGeneralBack = _generalBack;
            this.colorGeneralText = _generalText;
            this.backgroundImage = _backgroundImage;
            this.customIndividualButtons = _customIndividualButtons;
            this.defaultButton = _defaultButton;
        }//constructor
    }//KioskPresetStyleWrapper

    public class KioskPresetConfigWrapper
    {
        public string name;
        public string explanation;
        public Dictionary<normeto.libs.KioskButtonLink, normeto.libs.KioskCustomButton> mainButtonDictionary;

        /// <summary>
        /// The dictionary reference is stored, so later changes by the caller show up through
        /// mainButtonDictionary.
        /// </summary>
        public KioskPresetConfigWrapper(string _name, string _explanation, Dictionary<normeto.libs.KioskButtonLink, normeto.libs.KioskCustomButton> _buttons)
        {
            this.name = _name;
            this.explanation = _explanation;
            this.mainButtonDictionary = _buttons;
        }//constructor
    }//KioskPresetConfigWrapper
}//namespace Insight3
