using System;
using System.Collections.Generic;//to enable access to the List collection
using System.Linq;//to enable Linq queries

namespace normeto.libs
{
    /// <summary>
    /// Allergy medrec
    /// </summary>
    public class MedRecAllergy
    {
        public String drug;
        
        public String reaction;
        
        public String status;

        /// <summary>
        /// Values are stored as given. Nothing is checked or trimmed, and null is kept.
        /// </summary>
        public MedRecAllergy(String drug, String reaction, String status)
        {
            this.drug = drug;
            this.reaction = reaction;
            this.status = status;
        }
    }
}
