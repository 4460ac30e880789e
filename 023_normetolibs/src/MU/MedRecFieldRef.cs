namespace normeto.libs.MU
{
    /// <summary>
    /// Medical-record (MedComp) fields the MU encounter builder reads from a record's xml: the
    /// historical and never-seen marks, the visit duration, and three E/M level checkboxes that
    /// stand for a visit of at least one unit when no duration is entered. They stand nowhere else
    /// in the program, so they take the ids after NORMETOAdmin.MedComp_FieldIDs (-220, -221).
    /// </summary>
    public enum MedRecFieldRef
    {
        eIsHistorical = -222,
        eIsPatientNeverSeen = -223,
        eDuration = -224,
        Level_1_1_99205 = -225,
        Level_5_2_99215 = -226,
        Preventive_Medicine_Individual_1_99394 = -227,
    }
}
