/*
 * Carries the selected employees and computers to an event handler; the constructor stores both
 * list references as given, so the handler works on the caller's own lists.
 */
using normeto.libs;
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Net; //WebClient
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Reflection.Emit;
using System.Security.Principal;
using System.Windows.Forms; //Cursor...
using System.Xml.Serialization;

namespace normeto.libs {
  public class SelectEmployeesEventArgs : EventArgs {
    public List<Employee> selEmpList;
    public List<Computer> selCompList;

    public SelectEmployeesEventArgs(List<Employee> selEmpList, List<Computer> selCompList) {
      this.selEmpList = selEmpList;
      this.selCompList = selCompList;
    }
  }  

}
