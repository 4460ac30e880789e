namespace normeto.libs
{
    /// <summary>
    /// The interfaces of the items the employee/contact selection lists show.
    /// </summary>
    public static class SelectEmployees_Interfaces
    {
        /// <summary>
        /// An entry of a contact list: its display name, its kind and when it last logged in.
        /// </summary>
        public interface IContact
        {
            string IContact_Name_Str { get; }
            string IContact_Type_Str { get; }
            string IContact_LastLoginDateTime_Str { get; }
        }
    }
}
