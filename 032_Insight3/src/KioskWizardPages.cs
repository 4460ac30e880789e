/*
 * Enumerates kiosk wizard pages in three blank-line groups; values number from zero in declaration
 * order, so inserting a member shifts later values.
 */
namespace Insight3
{
public enum KioskWizardPages
{
	SetSplashText,
	SignIn,
	DoHaveAppt,
	DontHaveAppt,
	RoomAssign,
	OnScreenKeyboard,
	Extras,
	
	SignHIPAA,
	SignHow,
	SignText,
	ConfirmMissInfo,
	ConfirmFixInaccuracies,
	CheckAddress,
	CheckARRA,
	CheckDL,
	CheckEmploymentDetails,
	CheckFullName,
	CheckInsTypesOfIns,
	CheckInsInfo,
	CheckPhone,
	
	PickUpYesNo,
	PickUpReasons,
	CrystalBlue,
}
}
