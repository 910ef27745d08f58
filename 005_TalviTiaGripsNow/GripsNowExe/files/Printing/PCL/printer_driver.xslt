<?xml version="1.0" encoding="utf-8"?>
<!-- PCL driver: receipt lines to PCL (ESC E reset, ESC (s3B / ESC (s0B bold, form feed). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="text" encoding="iso-8859-1" />
  <xsl:template match="/receipt">
    <xsl:text>&#27;E</xsl:text>
    <xsl:for-each select="line">
      <xsl:if test="@style='bold'"><xsl:text>&#27;(s3B</xsl:text></xsl:if>
      <xsl:value-of select="." />
      <xsl:if test="@style='bold'"><xsl:text>&#27;(s0B</xsl:text></xsl:if>
      <xsl:text>&#13;&#10;</xsl:text>
    </xsl:for-each>
    <xsl:text>&#12;&#27;E</xsl:text>
  </xsl:template>
</xsl:stylesheet>
