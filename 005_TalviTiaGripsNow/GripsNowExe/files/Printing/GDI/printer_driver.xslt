<?xml version="1.0" encoding="utf-8"?>
<!-- GDI driver: receipt lines as plain text, one page. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="text" encoding="iso-8859-1" />
  <xsl:template match="/receipt">
    <xsl:for-each select="line">
      <xsl:value-of select="." />
      <xsl:text>&#13;&#10;</xsl:text>
    </xsl:for-each>
    <xsl:text>&#12;</xsl:text>
  </xsl:template>
</xsl:stylesheet>
