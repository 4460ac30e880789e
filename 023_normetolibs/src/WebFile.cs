/*
 * Holds a file record made of a file id, file name, description, date, account id and table
 * number, all set by the constructor. ToString returns only the file name.
 */
using System;
namespace normeto.libs
    {
    public class WebFile
    {
        public int acctid;
        public DateTime date;
        public string descr;
        public int fileid;
        public string filename;
        public int table;
        public WebFile(int _fileid, string _filename, string _descr, DateTime _date, int _acctid, int _table)
        {
            this.fileid = _fileid;
            this.filename = _filename;
            this.descr = _descr;
            this.date = _date;
            this.acctid = _acctid;
            this.table = _table;
        }
        public override string ToString()
        {
            return this.filename;
        }
    }
}
