namespace normeto.libs
{
  public class MachReq
  {
    /// <summary>
    /// The first argument is gartelixid and the second is reqid, the reverse of the field
    /// declaration order.
    /// </summary>
    public MachReq(int _gartelixid, int _reqid, string _man, string _name, string _version, string _status, string _notes)
    {
      this.reqid = _reqid;
      this.gartelixid = _gartelixid;
      this.man = _man;
      this.name = _name;
      this.version = _version;
      this.status = _status;
      this.notes = _notes;
    }
    public int reqid, gartelixid;
    public string man, name, version, status, notes;
  }
}
