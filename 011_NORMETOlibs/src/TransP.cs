/*
 * Represents one account transaction whose extra data lives in a tagged xml string. Tag a supplies
 * the main text column, b a second text column, and d a nested list of TransPDetail entries. The
 * invoice methods turn the two balances into rows of display strings. getTransPDetails and
 * setDetails read and replace the d section in the layout that TransPDetail.getXML writes.
 */
using System;
using NORMETO.CDate;
using normeto.libs;

namespace normeto.libs
{
	public class TransP:CNIcomponent
	{
		public int acctid;
		public Nullable<DateTime> day;
		public int empid;
		public long ins_bal;
		public int insid;
		public Nullable<DateTime> invoicedt;
		public int invoiceid;
		public long pat_bal;
		public int transid;
		public int type;
		public string xml;
		public TransP(int transid,Nullable<DateTime> day,int invoiceid,long pat_bal,long ins_bal,int insid,int type,string xml)
		{
			this.transid=transid;
			this.day=day;
			this.invoiceid=invoiceid;
			this.pat_bal=pat_bal;
			this.ins_bal=ins_bal;
			this.type=type;
			this.insid=insid;
			this.xml=xml;
		}
		public virtual TransP copy()
		{
			// Builds a new instance from the constructor's eight values, passing day through
			// CDate.valueOf and duplicating the xml with String.Copy.
			return new TransP(transid, new Nullable<DateTime>(CDate.valueOf(day.ToString())),invoiceid, pat_bal, ins_bal,insid,type, String.Copy(xml));
		}
		public virtual string[][] getInvoiceRow(int row)
		{
			// Type 10 gives a single row with the a text in column three and the id columns empty.
			// Every branch puts row*10 in the line column, so row 3 yields 30, and the split
			// branch's second row yields 31.
			if(type == 10)
			{
				return new string[][]{new string[]{NORMETOAdmin.displayDate(day),"", getStrFromXML(xml,"a"),"","","","",""+(row*10),"",NORMETOAdmin.displayMoney(ins_bal),NORMETOAdmin.displayMoney(pat_bal)}};
			}
			else if(ins_bal != 0L && pat_bal != 0L)
			{
				return new string[][]{new string[]{NORMETOAdmin.displayDate(day), getStrFromXML(xml,"b"), (isVoided()?"VOID "+getStrFromXML(xml,"a"):getStrFromXML(xml,"a")),"",""+insid,NORMETOAdmin.displayMoney(ins_bal),"", ""+(row*10),null,null,null},
					new string[]{NORMETOAdmin.displayDate(day), "", (isVoided()?"VOID "+getStrFromXML(xml,"a"):getStrFromXML(xml,"a")),"","",NORMETOAdmin.displayMoney(pat_bal),"",""+(row*10+1),"",NORMETOAdmin.displayMoney(ins_bal),NORMETOAdmin.displayMoney(pat_bal)}};
			}
			else
			{
				return new string[][]{new string[]{NORMETOAdmin.displayDate(day), getStrFromXML(xml,"b"), (isVoided()?"VOID "+getStrFromXML(xml,"a"):getStrFromXML(xml,"a")),"",""+insid,NORMETOAdmin.displayMoney(pat_bal+ins_bal),"", ""+(row*10),"",NORMETOAdmin.displayMoney(ins_bal),NORMETOAdmin.displayMoney(pat_bal)}};
			}
		}
		public virtual string[][] getInvoiceRow2(int row)
		{
			String pamt="";
			if(pat_bal !=0L)
				pamt=NORMETOAdmin.displayMoney( pat_bal);
			String iamt="";
			if(ins_bal !=0L)
				iamt=NORMETOAdmin.displayMoney( ins_bal);
			String tot="";

			if(ins_bal+pat_bal!=0L)
				tot=NORMETOAdmin.displayMoney( ins_bal+pat_bal);
			return new String[][]{new String[]{NORMETOAdmin.displayDate(day),NORMETOAdmin.displayDate(day),getStrFromXML(xml,"a"),"","",""+insid,""+insid,tot,iamt,"",pamt,"","","",NORMETOAdmin.displayDate(day)}};
		}
		public virtual TransPDetail[] getTransPDetails()
		{
			string temp=getStrFromXML(xml,"d");
			if(temp==null)
				return new TransPDetail[0];
			int num=getIntFromXML(temp,"numDet");
			TransPDetail[]td=new TransPDetail[num];
			for(int i=0;i<num;i++)
			{
				td[i]=new TransPDetail(getStrFromXML(temp,"d"+i));
			}
			return td;
		}
		public virtual bool isVoided()
		{
			return type>999;
		}
		public virtual void setDetails(TransPDetail[] tdp)
		{
			xml=updateXML(xml,"d",TransPDetail.getXML(tdp));
		}
	}
}
