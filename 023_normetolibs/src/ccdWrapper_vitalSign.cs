using System;
using System.Collections.Generic;

namespace normeto.libs
{
    public partial class ccdWrapper
    {    
        public partial class vitalSignSection : ccdSection
        {
            /// <summary>
            /// Getter for this section's code
            /// </summary>
            protected override String SectionCode { get { return "8716-3"; } }

            public vitalSignSection(){}
            public vitalSignSection(ccdWrapper parentCcdWrap):base(parentCcdWrap) { }

            /// <summary>
            /// This function fills the section with all null flavor values.
            /// </summary>
            protected override void generateBlank()
            {
                //Create narrative
                CCD_SDTC.StrucDocText sdt = new CCD_SDTC.StrucDocText();
                // This sentence is the only narrative for a section without vital signs.
                sdt.Text = new String[] { "No vital signs obtained" };

                //Create entry list with one empty organizer
                List<CCD_SDTC.POCD_MT000040Entry> emptyOrganizerList = new List<CCD_SDTC.POCD_MT000040Entry>();
                CCD_SDTC.POCD_MT000040Entry entry = new CCD_SDTC.POCD_MT000040Entry();
                // The organizer is dated today and receives one observation whose code and value
                // come from empty strings, so the section still carries one entry.
                CCD_SDTC.POCD_MT000040Organizer organizer = createCCDVitalSignsOrganizer(convertDateTime(DateTime.Today), new List<CCD_SDTC.POCD_MT000040Observation>());

                // The interval has an empty low and today's date as its high.
                CCD_SDTC.IVL_TS time = ccdWrapper.createTimeIntervalWithString(string.Empty, ccdWrapper.formatTime(DateTime.Today));
                //Create empty observation. Constructor sets everything properly to null flavors
                CCD_SDTC.CD code = ccdWrapper.createCode(string.Empty, string.Empty, string.Empty, string.Empty);
                CCD_SDTC.PQ value = ccdWrapper.createPQ(string.Empty, string.Empty);
                CCD_SDTC.POCD_MT000040Observation vitalSignObs = createCCDVitalSignObservation(code, value, time);
                ccdWrapper.addToOrganizer(organizer, vitalSignObs);
                //add organizer to entry
                entry.Item = organizer;

                //put entry and narrative into section
                emptyOrganizerList.Add(entry);
                this.initSection(emptyOrganizerList, null, sdt, true);
            }
        }
    }
}
