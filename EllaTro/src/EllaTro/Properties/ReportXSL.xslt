<?xml version="1.0" encoding="utf-8"?>
<!-- Turns an XmlReport (its namespace already removed by Program.GetHtmlFromXml) into an HTML page.
     The $VAR placeholders are replaced by Program.ReportXsl before this text is parsed. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" indent="yes" />

  <xsl:template match="/XmlReport">
    <html>
      <head>
        <title><xsl:value-of select="ProductName" /></title>
        <style type="text/css">
          body { font-family: Tahoma, sans-serif; font-size: 9pt; }
          table { border-collapse: collapse; }
          th, td { text-align: left; padding: 2px 8px; }
          tr.SubAction td.Name { padding-left: 24px; }
          td.Message { color: #b00000; }
        </style>
      </head>
      <body>
        <h1><img src="$VAR:(PATHTOIMAGES)/Logo.png" alt="" /> <xsl:value-of select="ProductName" /></h1>
        <table class="Header">
          <tr><th>$VAR:(PRODUCTVERSION)</th><td><xsl:value-of select="ProductName" /> <xsl:text> </xsl:text><xsl:value-of select="ProductVersion" /></td></tr>
          <tr><th>$VAR:(USERNAME)</th><td><xsl:value-of select="Username" /></td></tr>
          <tr><th>$VAR:(COMPUTERNAME)</th><td><xsl:value-of select="ComputerName" /></td></tr>
          <tr><th>$VAR:(DELETEMETHOD)</th><td><xsl:value-of select="DeleteMethod" /><xsl:if test="DeleteMethodBriefDescription"> (<xsl:value-of select="DeleteMethodBriefDescription" />)</xsl:if></td></tr>
          <tr><th>$VAR:(STARTTIME)</th><td><xsl:value-of select="StartTime" /></td></tr>
          <tr><th>$VAR:(ENDTIME)</th><td><xsl:value-of select="EndTime" /></td></tr>
          <tr><th>$VAR:(STATUS)</th><td class="Status"><xsl:choose><xsl:when test="StatusString"><xsl:value-of select="StatusString" /></xsl:when><xsl:otherwise><xsl:value-of select="Status" /></xsl:otherwise></xsl:choose></td></tr>
        </table>

        <xsl:for-each select="XmlReportAction">
          <h2><xsl:value-of select="Name" /></h2>
          <table class="Action">
            <tr><th>$VAR:(NAME)</th><th>$VAR:(SIZE)</th><th>$VAR:(TIME)</th><th></th></tr>
            <xsl:for-each select="XmlReportDeletedObject">
              <tr>
                <xsl:if test="IsSubAction = 'true'"><xsl:attribute name="class">SubAction</xsl:attribute></xsl:if>
                <td class="Name"><xsl:value-of select="ObjectName" /></td>
                <td><xsl:value-of select="ObjectSize" /></td>
                <td><xsl:value-of select="ObjectTime" /></td>
                <td class="Message"><xsl:value-of select="AdditionalMessage" /></td>
              </tr>
            </xsl:for-each>
          </table>
        </xsl:for-each>

        <!-- An object counts as an error when the engine left a message with it. -->
        <table class="Totals">
          <tr><th>$VAR:(TOTALOBJECTS)</th><td><xsl:value-of select="count(XmlReportAction/XmlReportDeletedObject)" /></td></tr>
          <tr><th>$VAR:(ERRORCOUNT)</th><td><xsl:value-of select="count(XmlReportAction/XmlReportDeletedObject[normalize-space(AdditionalMessage) != ''])" /></td></tr>
        </table>

        <xsl:if test="ShowLocationAndSignature = 'true'">
          <table class="Signature">
            <tr><th>$VAR:(LOCATION)</th><td>____________________</td><th>$VAR:(CURRENTDATE)</th></tr>
            <tr><th>$VAR:(SIGNATURE)</th><td>____________________</td><td></td></tr>
          </table>
        </xsl:if>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
