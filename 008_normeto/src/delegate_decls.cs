namespace normeto.opti.uts {
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
public delegate void resolveVSDetailedCompleteValueSetDefinitionEntryCompletedEventHandler(object sender, resolveVSDetailedCompleteValueSetDefinitionEntryCompletedEventArgs e);

[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
public delegate void resolveVSDetailedExplicitListDefinitionEntryCompletedEventHandler(object sender, resolveVSDetailedExplicitListDefinitionEntryCompletedEventArgs e);

[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
public delegate void resolveVSDetailedRelationDefinitionEntryCompletedEventHandler(object sender, resolveVSDetailedRelationDefinitionEntryCompletedEventArgs e);

[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
public delegate void resolveVSExplicitListDefinitionEntryCompletedEventHandler(object sender, resolveVSExplicitListDefinitionEntryCompletedEventArgs e);

[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
public delegate void resolveVSHierarchicalValueSetDefinitionEntryCompletedEventHandler(object sender, resolveVSHierarchicalValueSetDefinitionEntryCompletedEventArgs e);

[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
public delegate void resolveVSRelationDefinitionEntryCompletedEventHandler(object sender, resolveVSRelationDefinitionEntryCompletedEventArgs e);

[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
public delegate void resolveValueSetDefinitionCompletedEventHandler(object sender, resolveValueSetDefinitionCompletedEventArgs e);

[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
public delegate void validateProxyTicketCompletedEventHandler(object sender, validateProxyTicketCompletedEventArgs e);
}
