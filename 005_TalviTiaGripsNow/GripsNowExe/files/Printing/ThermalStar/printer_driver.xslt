<?xml version="1.0" encoding="utf-8"?>
<!-- Star line mode driver: receipt lines to printer commands (ESC @ init, ESC E / ESC F bold, ESC d cut). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="text" encoding="iso-8859-1" />
  <xsl:template match="/receipt">
    <xsl:text>&#27;@</xsl:text>
    <xsl:for-each select="line">
      <xsl:if test="@style='bold'"><xsl:text>&#27;E</xsl:text></xsl:if>
      <xsl:value-of select="." />
      <xsl:if test="@style='bold'"><xsl:text>&#27;F</xsl:text></xsl:if>
      <xsl:text>&#10;</xsl:text>
    </xsl:for-each>
    <xsl:text>&#27;d&#3;</xsl:text>
  </xsl:template>
</xsl:stylesheet>
