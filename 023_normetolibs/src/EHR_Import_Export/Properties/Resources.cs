/*
 * Holds two XSLT 1.0 stylesheets as verbatim string literals, each returned by a static property
 * with no shared state and no required call order. Inside the @-strings every doubled quote mark
 * yields one quote in the XML text. Both stylesheets emit HTML in UTF-8 with an inline style
 * block.
 */
namespace EHR_Import_Export.Properties
{
    /// <summary>
    /// The stylesheets that show documents as HTML: cda (and cda_test, used alike by the CDA viewer)
    /// renders a CDA document (urn:hl7-org:v3) with its title, patient and the title and text of each
    /// section; a document of another kind is shown as a tree of its elements. resultsXSL shows any
    /// serialized object (a lab result) as nested tables of element names and values.
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// The root template chooses the view: only a document element named ClinicalDocument in
        /// the urn:hl7-org:v3 namespace gets the CDA layout. A ClinicalDocument in no namespace or
        /// another namespace falls to the tree view, because every match here is
        /// namespace-qualified.
        /// </summary>
        internal static string cda
        {
            get
            {
                // Patient data comes from recordTarget/patientRole, one table per patientRole,
                // showing only the first name plus one ID row per id carrying its extension. Birth
                // time and effective time are printed raw from @value, unformatted. The section
                // template calls itself for each nested component/section, indenting each level
                // another 2em. The name template prints prefix, given, family and suffix in
                // document order, each followed by a space. For example,
                // <name><given>Ann</given><family>Lee</family></name> renders as "Ann Lee ". A
                // name with no child elements prints its own text instead. Narrative elements
                // without a template here fall to the XSLT built-in rules, which output only their
                // text.
                return @"<?xml version=""1.0"" encoding=""utf-8""?>
<xsl:stylesheet version=""1.0"" xmlns:xsl=""http://www.w3.org/1999/XSL/Transform"" xmlns:n1=""urn:hl7-org:v3"" exclude-result-prefixes=""n1"">
  <xsl:output method=""html"" indent=""yes"" encoding=""utf-8""/>
  <xsl:template match=""/"">
    <html>
      <head>
        <title><xsl:value-of select=""n1:ClinicalDocument/n1:title""/></title>
        <style>body{font-family:Arial,sans-serif;font-size:10pt} h1{font-size:14pt} h2{font-size:12pt;border-bottom:1px solid #999} table{border-collapse:collapse} td,th{border:1px solid #ccc;padding:2px 4px;vertical-align:top}</style>
      </head>
      <body>
        <xsl:choose>
          <xsl:when test=""n1:ClinicalDocument"">
            <xsl:apply-templates select=""n1:ClinicalDocument""/>
          </xsl:when>
          <xsl:otherwise>
            <xsl:apply-templates select=""*"" mode=""tree""/>
          </xsl:otherwise>
        </xsl:choose>
      </body>
    </html>
  </xsl:template>
  <xsl:template match=""n1:ClinicalDocument"">
    <h1><xsl:value-of select=""n1:title""/></h1>
    <xsl:for-each select=""n1:recordTarget/n1:patientRole"">
      <table>
        <tr><th>Patient</th><td><xsl:apply-templates select=""n1:patient/n1:name[1]""/></td></tr>
        <tr><th>Birth date</th><td><xsl:value-of select=""n1:patient/n1:birthTime/@value""/></td></tr>
        <tr><th>Sex</th><td><xsl:value-of select=""n1:patient/n1:administrativeGenderCode/@code""/></td></tr>
        <xsl:for-each select=""n1:id"">
          <tr><th>ID</th><td><xsl:value-of select=""@extension""/></td></tr>
        </xsl:for-each>
      </table>
    </xsl:for-each>
    <p>Date: <xsl:value-of select=""n1:effectiveTime/@value""/></p>
    <xsl:for-each select=""n1:component/n1:structuredBody/n1:component/n1:section"">
      <xsl:call-template name=""section""/>
    </xsl:for-each>
  </xsl:template>
  <xsl:template name=""section"">
    <h2><xsl:value-of select=""n1:title""/></h2>
    <xsl:apply-templates select=""n1:text""/>
    <xsl:for-each select=""n1:component/n1:section"">
      <div style=""margin-left:2em""><xsl:call-template name=""section""/></div>
    </xsl:for-each>
  </xsl:template>
  <xsl:template match=""n1:name"">
    <xsl:for-each select=""n1:prefix|n1:given|n1:family|n1:suffix"">
      <xsl:value-of select="".""/><xsl:text> </xsl:text>
    </xsl:for-each>
    <xsl:if test=""not(*)""><xsl:value-of select="".""/></xsl:if>
  </xsl:template>
  <xsl:template match=""n1:text""><div><xsl:apply-templates/></div></xsl:template>
  <xsl:template match=""n1:paragraph""><p><xsl:apply-templates/></p></xsl:template>
  <xsl:template match=""n1:content""><span><xsl:apply-templates/></span></xsl:template>
  <xsl:template match=""n1:br""><br/></xsl:template>
  <xsl:template match=""n1:list""><ul><xsl:apply-templates/></ul></xsl:template>
  <xsl:template match=""n1:item""><li><xsl:apply-templates/></li></xsl:template>
  <xsl:template match=""n1:caption""><b><xsl:apply-templates/></b></xsl:template>
  <xsl:template match=""n1:table""><table><xsl:apply-templates/></table></xsl:template>
  <xsl:template match=""n1:thead|n1:tbody|n1:tfoot""><xsl:apply-templates/></xsl:template>
  <xsl:template match=""n1:tr""><tr><xsl:apply-templates/></tr></xsl:template>
  <xsl:template match=""n1:th""><th><xsl:apply-templates/></th></xsl:template>
  <xsl:template match=""n1:td""><td><xsl:apply-templates/></td></xsl:template>
  <xsl:template match=""*"" mode=""tree"">
    <div style=""margin-left:1em"">
      <b><xsl:value-of select=""local-name()""/></b>
      <xsl:for-each select=""@*""><xsl:text> </xsl:text><xsl:value-of select=""local-name()""/>=""<xsl:value-of select="".""/>""</xsl:for-each>
      <xsl:if test=""not(*)""><xsl:text>: </xsl:text><xsl:value-of select="".""/></xsl:if>
      <xsl:apply-templates select=""*"" mode=""tree""/>
    </div>
  </xsl:template>
</xsl:stylesheet>";
            }
        }

        internal static string cda_test
        {
            // Returns the same string as cda, so any edit to cda changes this view too.
            get { return cda; }
        }

        /// <summary>
        /// Renders any XML as nested tables, for example the result of serializing an object.
        /// </summary>
        internal static string resultsXSL
        {
            get
            {
                // Names are shown by local-name(), so namespaces are dropped and the page title
                // and heading are the root element's local name. Each element becomes a table:
                // first one row per attribute, then one row per child element. A child that has
                // its own children or attributes recurses into a nested table, while any other
                // child shows its text. For example, <R a="1"><V>5</V></R> gives the rows "a | 1"
                // and "V | 5". Text mixed directly into an element that has children is not shown.
                return @"<?xml version=""1.0"" encoding=""utf-8""?>
<xsl:stylesheet version=""1.0"" xmlns:xsl=""http://www.w3.org/1999/XSL/Transform"">
  <xsl:output method=""html"" indent=""yes"" encoding=""utf-8""/>
  <xsl:template match=""/"">
    <html>
      <head>
        <title><xsl:value-of select=""local-name(*)""/></title>
        <style>body{font-family:Arial,sans-serif;font-size:10pt} table{border-collapse:collapse} td,th{border:1px solid #ccc;padding:2px 4px;vertical-align:top;text-align:left}</style>
      </head>
      <body>
        <h1><xsl:value-of select=""local-name(*)""/></h1>
        <xsl:apply-templates select=""*""/>
      </body>
    </html>
  </xsl:template>
  <xsl:template match=""*"">
    <table>
      <xsl:for-each select=""@*"">
        <tr><th><xsl:value-of select=""local-name()""/></th><td><xsl:value-of select="".""/></td></tr>
      </xsl:for-each>
      <xsl:for-each select=""*"">
        <tr>
          <th><xsl:value-of select=""local-name()""/></th>
          <td>
            <xsl:choose>
              <xsl:when test=""*|@*""><xsl:apply-templates select="".""/></xsl:when>
              <xsl:otherwise><xsl:value-of select="".""/></xsl:otherwise>
            </xsl:choose>
          </td>
        </tr>
      </xsl:for-each>
    </table>
  </xsl:template>
</xsl:stylesheet>";
            }
        }
    }
}
