namespace normeto.libs {
    public class MachReq
    {
        public int gartelixid;
        public string man;
        public string name;
        public string notes;
        public int reqid;
        public string status;
        public string version;
        /// <summary>
        /// gartelixid comes before reqid. Swapping these two int arguments still compiles but
        /// stores the ids the wrong way round.
        /// </summary>
        public MachReq(int _gartelixid, int _reqid, string _man, string _name, string _version, string _status, string _notes)
        {
            this.gartelixid = _gartelixid;
            this.reqid = _reqid;
            this.man = _man;
            this.name = _name;
            this.version = _version;
            this.status = _status;
            this.notes = _notes;
        }
    }
}
