/*
 * Two interfaces: one with pre and post steps for correcting controls, and one that tests, marks
 * and optionally custom-handles state-change controls passed as ControlWrapper.
 */
using static normeto.libs.NORMETOControl;

namespace normeto.libs
{
    public interface I_AuditLog_Control
    {
        void correctControlsPreProc();

        void correctControlsPostProc();
    }

    public interface I_AuditLog_StateChangeControl
    {
        bool isStateChangeCtrl(ControlWrapper ctrlWrap);

        void setStateChangeCtrl(ControlWrapper ctrlWrap);

        bool useCustomStateChange(ControlWrapper ctrlWrap);

        void customStateChange(ControlWrapper ctrlWrap);
    }
} // end namespace normeto.libs
