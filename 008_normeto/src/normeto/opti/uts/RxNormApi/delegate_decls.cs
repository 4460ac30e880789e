using System.ComponentModel;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using System.Web.Services.Description;
using System.Timers;
using System.Xml.Schema;

namespace normeto.opti.uts.RxNormApi {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]

    public delegate void closeCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]

    public delegate void getRxcuiStatusCompletedEventHandler(object sender, getRxcuiStatusCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]

    public delegate void getReverseRxcuiStatusCompletedEventHandler(object sender, getReverseRxcuiStatusCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]

    public delegate void getNDCStatusCompletedEventHandler(object sender, getNDCStatusCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]

    public delegate void getAllHistoricalNDCsCompletedEventHandler(object sender, getAllHistoricalNDCsCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]

    public delegate void findRxcuiByStringCompletedEventHandler(object sender, findRxcuiByStringCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]

    public delegate void findRxcuiByString1CompletedEventHandler(object sender, findRxcuiByString1CompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]

    public delegate void findRxcuiByString2CompletedEventHandler(object sender, findRxcuiByString2CompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]

    public delegate void findRxcuiByIdCompletedEventHandler(object sender, findRxcuiByIdCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]

    public delegate void findRxcuiById1CompletedEventHandler(object sender, findRxcuiById1CompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]

    public delegate void getApproximateMatchCompletedEventHandler(object sender, getApproximateMatchCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]

    public delegate void getSpellingSuggestionsCompletedEventHandler(object sender, getSpellingSuggestionsCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]

    public delegate void getDrugsCompletedEventHandler(object sender, getDrugsCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]

    public delegate void getIdTypesCompletedEventHandler(object sender, getIdTypesCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]

    public delegate void getSourceTypesCompletedEventHandler(object sender, getSourceTypesCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]

    public delegate void getTermTypesCompletedEventHandler(object sender, getTermTypesCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]

    public delegate void getAllConceptsByTTYCompletedEventHandler(object sender, getAllConceptsByTTYCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]

    public delegate void getRxConceptPropertiesCompletedEventHandler(object sender, getRxConceptPropertiesCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]

    public delegate void getMultiIngredBrandCompletedEventHandler(object sender, getMultiIngredBrandCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]

    public delegate void getClassHierarchyCompletedEventHandler(object sender, getClassHierarchyCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]

    public delegate void getClassMembersCompletedEventHandler(object sender, getClassMembersCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]

    public delegate void getRelaTypesCompletedEventHandler(object sender, getRelaTypesCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]

    public delegate void getRelatedByTypeCompletedEventHandler(object sender, getRelatedByTypeCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]

    public delegate void getRelatedByRelationshipCompletedEventHandler(object sender, getRelatedByRelationshipCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]

    public delegate void getAllRelatedInfoCompletedEventHandler(object sender, getAllRelatedInfoCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]

    public delegate void getAllPropertiesCompletedEventHandler(object sender, getAllPropertiesCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]

    public delegate void getAllClassesCompletedEventHandler(object sender, getAllClassesCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]

    public delegate void getRxPropertyCompletedEventHandler(object sender, getRxPropertyCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]

    public delegate void filterByPropertyCompletedEventHandler(object sender, filterByPropertyCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]

    public delegate void getPropCategoriesCompletedEventHandler(object sender, getPropCategoriesCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]

    public delegate void getPropNamesCompletedEventHandler(object sender, getPropNamesCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]

    public delegate void getProprietaryInformationCompletedEventHandler(object sender, getProprietaryInformationCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]

    public delegate void getProprietaryInformation1CompletedEventHandler(object sender, getProprietaryInformation1CompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]

    public delegate void getRxNormVersionCompletedEventHandler(object sender, getRxNormVersionCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]

    public delegate void getAllNDCsCompletedEventHandler(object sender, getAllNDCsCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]

    public delegate void getNDCsCompletedEventHandler(object sender, getNDCsCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]

    public delegate void getNDCPropertiesCompletedEventHandler(object sender, getNDCPropertiesCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]

    public delegate void findRemappedCompletedEventHandler(object sender, findRemappedCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]

    public delegate void getDisplayTermsCompletedEventHandler(object sender, getDisplayTermsCompletedEventArgs e);
}
