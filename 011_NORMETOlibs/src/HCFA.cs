/*
 * Presents one of a patient's insurance entries as claim-form values, reading everything from the
 * Patient through keys made of a slot letter plus a field letter. The constructor turns the
 * insurance number into that slot letter, and each getter builds its key from it. Most getters
 * first test the slot's "e" flag in the patient XML. They then choose between the patient's own
 * fields and the slot's stored values, and the direction of that choice differs from getter to
 * getter. The Invoice reference is stored here but read by none of these getters.
 */
using System;

namespace normeto.libs {
    public class HCFA {
        public Invoice @in;
        /// <summary>
        /// Slot letter put in front of every key: 'a', 'b' or 'c' for insurance numbers 0 to 2, and
        /// a space for anything else.
        /// </summary>
        public char ins;
        public Patient p;
        public HCFA(int ins_num, Patient p, Invoice @in) {
            this.p = p;
            // For example, ins_num 1 gives 'b', so getInsCopay reads key "bd". Any other number
            // gives ' ', and every key then starts with a space.
            if (ins_num == 0) {
                this.ins = 'a';
            }
            else if (ins_num == 1) {
                this.ins = 'b';
            }
            else if (ins_num == 2) {
                this.ins = 'c';
            }
            else {
                this.ins = ' ';
            }
            this.@in = @in;
        }

        public virtual string getInsAddress() {
            // When the slot flag is set, the patient's two address lines are joined with four
            // spaces between them; otherwise the slot's stored "g" value is returned.
            if (CNIcomponent.getBoolFromXML(this.p.xml, new System.Text.StringBuilder().Append(ins).Append("e").ToString())) {
                return new System.Text.StringBuilder().Append(this.p.patient_address1).Append("    ").Append(this.p.patient_address2).ToString();
            }
            else {
                return this.p.getValue(new System.Text.StringBuilder().Append(ins).Append("g").ToString());
            }
        }

        /// <summary>
        /// Unlike the address getters, a set flag here reads the slot's "l" text through
        /// NORMETOAdmin.readDate, and a clear flag falls back to the patient birthday.
        /// </summary>
        public virtual System.Nullable<System.DateTime> getInsBDay() {
            if (CNIcomponent.getBoolFromXML(this.p.xml, new System.Text.StringBuilder().Append(ins).Append("e").ToString())) {
                return NORMETOAdmin.readDate(this.p.getValue(new System.Text.StringBuilder().Append(ins).Append("l").ToString()));
            }
            else {
                return this.p.birthday;
            }
        }

        public virtual string getInsCity() {
            if (CNIcomponent.getBoolFromXML(this.p.xml, new System.Text.StringBuilder().Append(ins).Append("e").ToString())) {
                return this.p.patient_city;
            }
            else {
                return this.p.getValue(new System.Text.StringBuilder().Append(ins).Append("h").ToString());
            }
        }

        public virtual string getInsCopay() {
            return this.p.getValue(new System.Text.StringBuilder().Append(ins).Append("d").ToString());
        }

        /// <summary>
        /// A clear flag reads the key "q" with no slot prefix, so all three slots return the same
        /// employer in that case.
        /// </summary>
        public virtual string getInsEmployer() {
            if (CNIcomponent.getBoolFromXML(this.p.xml, new System.Text.StringBuilder().Append(ins).Append("e").ToString())) {
                return this.p.getValue(new System.Text.StringBuilder().Append(ins).Append("n").ToString());
            }
            else {
                return this.p.getValue("q");
            }
        }

        public virtual int getInsid() {
            return this.p.getIntValue(new System.Text.StringBuilder().Append(ins).Append("a").ToString());
        }

        public virtual string getInsIDNum() {
            return this.p.getValue(new System.Text.StringBuilder().Append(ins).Append("b").ToString());
        }

        public virtual char getInsMale() {
            if (CNIcomponent.getBoolFromXML(this.p.xml, new System.Text.StringBuilder().Append(ins).Append("e").ToString())) {
                return this.p.getCharValue(new System.Text.StringBuilder().Append(ins).Append("m").ToString());
            }
            else {
                return this.p.patient_sex;
            }
        }

        public virtual string getInsPhone() {
            if (CNIcomponent.getBoolFromXML(this.p.xml, new System.Text.StringBuilder().Append(ins).Append("e").ToString())) {
                return this.p.patient_home_phone;
            }
            else {
                return this.p.getValue(new System.Text.StringBuilder().Append(ins).Append("k").ToString());
            }
        }

        public virtual string getInsPolicyGroup() {
            return this.p.getValue(new System.Text.StringBuilder().Append(ins).Append("c").ToString());
        }

        /// <summary>
        /// The stored value is shifted up by one, e.g. a stored 2 returns 3; a clear flag returns
        /// 0.
        /// </summary>
        public virtual int getInsRelationship() {
            if (CNIcomponent.getBoolFromXML(this.p.xml, new System.Text.StringBuilder().Append(ins).Append("e").ToString())) {
                return (this.p.getIntValue(new System.Text.StringBuilder().Append(ins).Append("o").ToString()) + 1);
            }
            else {
                return 0;
            }
        }

        /// <summary>
        /// A clear flag reads the unprefixed key "W", which all slots share.
        /// </summary>
        public virtual string getInsSigned() {
            if (CNIcomponent.getBoolFromXML(this.p.xml, new System.Text.StringBuilder().Append(ins).Append("e").ToString())) {
                return this.p.getValue(new System.Text.StringBuilder().Append(ins).Append("p").ToString());
            }
            else {
                return this.p.getValue("W");
            }
        }
        public virtual string getInsState() {
            if (CNIcomponent.getBoolFromXML(this.p.xml, new System.Text.StringBuilder().Append(ins).Append("e").ToString())) {
                return this.p.patient_state;
            }
            else {
                return this.p.getValue(new System.Text.StringBuilder().Append(ins).Append("i").ToString());
            }
        }
        public virtual string getInsZip() {
            if (CNIcomponent.getBoolFromXML(this.p.xml, new System.Text.StringBuilder().Append(ins).Append("e").ToString())) {
                return this.p.patient_zip;
            }
            else {
                return this.p.getValue(new System.Text.StringBuilder().Append(ins).Append("j").ToString());
            }
        }
    }
}
