/*
 * Event data that carries a CodeRangeCollection and a System.Drawing.Point grid location, both
 * stored as given in public fields that handlers can read or overwrite.
 */
using Microsoft.Win32;
using System;
using System.Data.OleDb;


namespace normeto.libs
{
    // ===== EVENT ARGS =========================
  
    public class CodeRangeCollEventArgs : EventArgs
    {
        public CodeRangeCollection codeRangeColl;
        public System.Drawing.Point gridLocation;
        public CodeRangeCollEventArgs(CodeRangeCollection codeRangeColl, System.Drawing.Point gridLocation) {this.codeRangeColl = codeRangeColl; this.gridLocation = gridLocation;}
    }
    
    // ==========================================
}
