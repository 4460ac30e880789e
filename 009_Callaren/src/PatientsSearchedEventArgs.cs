using System;
using System.Collections.Generic;
using normeto.libs;

namespace Callaren
{
    /// <summary>
    /// The patients found by a background patient search.
    /// </summary>
    public class PatientsSearchedEventArgs : EventArgs
    {
        public List<Patient> SearchedPatientList { get; private set; }

        public PatientsSearchedEventArgs(List<Patient> searchedPatientList)
        {
            SearchedPatientList = searchedPatientList;
        }
    }
}
