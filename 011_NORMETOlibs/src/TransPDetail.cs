/*
 * Holds one line of a transaction's detail as tagged xml: a is the patient amount, b the insurance
 * amount, c and e text codes, and f a category number. Static helpers grow, shrink and serialise
 * arrays of these entries. getXML writes a numDet count followed by d0, d1 and so on, and TransP
 * reads that layout back.
 */
using System.Text;
using normeto.libs;

namespace normeto.libs
{
	public class TransPDetail: CNIcomponent
	{
		public string xml;
		public TransPDetail(string _xml)
		{
			xml=_xml;
			// A null xml is replaced with a placeholder, so later lookups always have a string to
			// search.
			if(xml==null)
				xml="<b>NA</b>";
		}
		public TransPDetail(long pat_bal,long ins_bal,string bc,int cat,string cpt)
		{
			xml=makexml(pat_bal,"a") +makexml(ins_bal,"b") +makexml(bc,"c")+
				makexml((long)cat,"f")+ makexml(cpt,"e");
		}
		public static TransPDetail[] AddTPD(TransPDetail[] tpd,TransPDetail td)
		{
			TransPDetail[] a=new TransPDetail[tpd.Length+1];
			for(int i=0;i<tpd.Length;i++)
			{
				a[i]=tpd[i];
			}
			a[tpd.Length]=td;
			return a;
		}
		public virtual string getBC()
		{
			return getStrFromXML(xml,"c");
		}
		
		public virtual int getCat()
		{
			return getIntFromXML(xml,"f");
		}
		public virtual string getCPT()
		{
			return getStrFromXML(xml,"e");
		}
		public virtual long getIns()
		{
			return getLongFromXML(xml,"b");
		}
		public virtual long getPat()
		{
			return getLongFromXML(xml,"a");
		}
		/// <summary>
		/// Returns 2 when any insurance amount exists, otherwise 1 when a patient amount exists,
		/// and 3 when both are zero.
		/// </summary>
		public virtual int getPType()
		{
			if(getIns()!=0)
				return 2;
			if(getPat()!=0)
				return 1;
			return 3;
		}
		public virtual long getTot()
		{
			return getPat()+getIns();
		}
		public static string getXML(TransPDetail[] tpd)
		{
			StringBuilder sb=new StringBuilder();
			sb.Append(makexml((long)tpd.Length ,"numDet"));
			for(int i=0;i<tpd.Length;i++)
			{
				sb.Append(makexml(tpd[i].xml,"d"+i));
			}
			return sb.ToString();
		}
		public static TransPDetail[] removeTPD(TransPDetail[] tpd,int index)
		{
			// An out-of-range index returns the same array object. Otherwise delta shifts later
			// items down one place, so removing index 1 from three items keeps items 0 and 2.
			if(index <0 || index>= tpd.Length)
				return tpd;
			TransPDetail[]td=new TransPDetail[tpd.Length-1];
			int delta=0;
			for(int i=0;i<tpd.Length;i++)
			{
				if(i== index)
				{
					delta=-1;
					continue;
				}
				td[i+delta]=tpd[i];
			}
			return td;
		}
	}
}
