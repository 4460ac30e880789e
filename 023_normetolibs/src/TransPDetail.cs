/*
 * Holds one transaction detail row as a single string built from makexml fragments keyed by short
 * tag names, and reads each field back by the same tag. Constructors build the string or take one
 * ready-made. Getters parse it again on every call, and derived values such as the payer type and
 * the total come from those getters. The static helpers never change an array in place: adding or
 * removing returns a new array, and getXML writes a whole array as a row count followed by one
 * entry per row.
 */
using System;
namespace normeto.libs
{
    public class TransPDetail : CNIcomponent
    {
        public String xml;
        public TransPDetail(String _xml)
        {
            xml = _xml;
            if (xml == null)
            {
                // A null input is replaced by a fixed placeholder, so xml is never null and the
                // getters always have a string to parse.
                xml = "<b>NA</b>";
            }
        }
        /****
         * Use this one if you don't have the date of service
         * ***/
        public TransPDetail(long pat_bal, long ins_bal, string bc, int cat, string cpt, int optiid)
        {
            // Only keys a, b, c, f, e and g are written here; the date key i and the account key j
            // are left out, so getDOS and getAcctid read from a string that lacks them.
            xml = makexml(pat_bal, "a")
            + makexml(ins_bal, "b")
            + makexml(bc, "c")
            + makexml(cat, "f")
            + makexml(cpt, "e")
            + makexml(optiid, "g")
            .ToString();
        }
        /***
         * Use THIS version if you DO have a date of service
         * **/
        public TransPDetail(int? acctid, DateTime? dos, long pat_bal, long ins_bal, string bc, int cat, string cpt, int optiid)
        {
            System.Text.StringBuilder xb = new System.Text.StringBuilder();
            xb.Append(makexml(pat_bal, "a"))
            .Append(makexml(ins_bal, "b"))
            .Append(makexml(bc, "c"))
            .Append(makexml(cat, "f"))
            .Append(makexml(cpt, "e"))
            .Append(makexml(optiid, "g"))
            .ToString();
            // Optional fields are added after the six fixed ones and only when given. The date is
            // stored as text from ToShortDateString, so its format follows the current culture.
            if (dos != null) xb.Append(makexml(dos.Value.ToShortDateString(), "i"));
            if (acctid != null) xb.Append(makexml(acctid.Value, "j"));
            xml = xb
             .ToString();
        }

        /***
         * Just provide an array of TransPDetail objects. No need for logic on going
         * between data structures
         * ***/
        public static TransPDetail[] AddTPD(TransPDetail[] tpd, TransPDetail td)
        {
            // A null array is treated as empty, so adding to null gives a one-element array
            // holding td. The input array is never changed; callers must use the returned copy.
            if (tpd == null) tpd = new TransPDetail[] { };
            int newsize = tpd.Length + 1;
            TransPDetail[] nt = new TransPDetail[newsize];
            for (int a = 0; a < tpd.Length; a++)
            {
                nt[a] = tpd[a];
            }
            nt[tpd.Length] = td;
            return nt;
        }

          public virtual int getAcctid(){
      return   getIntFromXML(xml,"j");
      
      }
      public  virtual String  getDOS(){
      
        return getStrFromXML(xml,"i");
      
      }
      public  virtual String getBC(){
      
        return  getStrFromXML(xml,"c");
      
      }
         public virtual int getCat(){
      return   getIntFromXML(xml,"f");
      
      }
      public  virtual  String getCPT(){
        
        return getStrFromXML(xml,"e");
      
      }
      public  virtual long getIns(){
        
        return  getLongFromXML(xml,"b");
      
      }
         public virtual long getFees(){
      return     getLongFromXML(xml,"h");
      
      }
      public  virtual long getPat(){
      
        return   getLongFromXML(xml,"a");
      
      }
       public  virtual int getOptID(){
      
        return   getIntFromXML(xml,"g");
      
      }
      public virtual int getPType()
      {
          // Insurance wins over patient: ins 200 and pat 50 gives Insurance, ins 0 and pat 50
          // gives Patient, and when both are 0 the fallback 3 is returned.
          if (getIns() != 0)
          {
              return (int)Invoice.paidby.Insurance;
          }
          else if (getPat() != 0)
          {
              return (int)Invoice.paidby.Patient;
          }
          return 3;
      }
      public virtual long getTot(){
      
        // Adds the patient and insurance balances, parsing xml once for each; the value under h,
        // read by getFees, is not included.
        return  getPat()+getIns();
      
      }
      public static String getXML(TransPDetail[] tpd)
      {
          System.Text.StringBuilder sbXML = new System.Text.StringBuilder();
          // The count goes first under numDet, then each row's raw xml under d plus its index, so
          // two rows give numDet, d0, d1; a reader needs the count to know how many d keys to
          // fetch.
          sbXML.Append(makexml(tpd.Length,"numDet"));
          for (int a= 0;a < tpd.Length;a++){
              sbXML.Append(makexml(tpd[a].xml, ("d" + a)));
          }
          
        return sbXML.ToString();
      }

      /***
       * Removes an item from an array of TPD rows (by row index)
       * ***/
      public static TransPDetail[] removeTPD(TransPDetail[] tpd, int index) {
      // An out-of-range index returns the same array instance unchanged, not a copy.
      if (index < 0 || index >= tpd.Length)  {
      return tpd;
      }

      int nLen = tpd.Length - 1;
      if (nLen < 0) {
      throw new OverflowException(); 
      }
      TransPDetail[] nT = new TransPDetail[nLen];
      int bShift = 0;
      for (int a = 0; a < tpd.Length;a++)
      {
      if (a == index)
      {
      // Every element after the removed index moves down one slot: removing index 1 from [x, y, z]
      // gives [x, z].
      bShift = -1;
      }
      else {
      nT[a + bShift] = tpd[a];
      }
      }
      return nT;
      }
      /** blank fee
       * 
       * **/
      internal bool isEmpty()
      {
          // A row counts as a blank fee only when BC is exactly NA and CPT is exactly Unknown;
          // both comparisons are case-sensitive.
          if (("NA").Equals(getBC()) && ("Unknown").Equals(getCPT())) return true;
          return false;
      }
    }
}
