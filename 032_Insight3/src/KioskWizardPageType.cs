/*
 * Enumerates five kiosk wizard page kinds, from text input to reasons.
 */
namespace Insight3{
public enum KioskWizardPageType
{
    TextInput,
    MultiChoice,
    CheckBox,
    SignText,
    Reasons
}
}
