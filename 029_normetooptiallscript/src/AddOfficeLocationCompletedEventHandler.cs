namespace normeto.opti.allscript {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public delegate void AddOfficeLocationCompletedEventHandler(object sender, AddOfficeLocationCompletedEventArgs e);
}
