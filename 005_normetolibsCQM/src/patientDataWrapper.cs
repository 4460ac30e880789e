namespace normeto
{
    /// <summary>
    /// The data elements a patient's data wrapper carries besides its coded content: its unique id
    /// and the earliest and latest dates. Their ids stand as fids, so a condition can leave wrappers
    /// of these elements out through its ignoreFidList. They stand nowhere else in the program, so
    /// they take the ids after MU.MedRecFieldRef (-222 to -227).
    /// </summary>
    public class patientDataWrapper
    {
        public enum DataElementField
        {
            dataWrapUnique = -228,
            dataWrapDtMin = -229,
            dataWrapDtMax = -230,
        }
    }
}
