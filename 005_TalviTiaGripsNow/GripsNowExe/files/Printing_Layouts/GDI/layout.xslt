<?xml version="1.0" encoding="utf-8"?>
<!-- Cheque layout: turns the cheque data (Cheque XML) into receipt lines for the printer driver. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" indent="yes" />
  <xsl:template name="value">
    <xsl:param name="name" />
    <xsl:value-of select="(//*[local-name()=$name])[1]" />
  </xsl:template>
  <xsl:template match="/">
    <receipt>
      <line style="bold"><xsl:call-template name="value"><xsl:with-param name="name">ShopName1</xsl:with-param></xsl:call-template></line>
      <line><xsl:call-template name="value"><xsl:with-param name="name">ShopAddress1</xsl:with-param></xsl:call-template></line>
      <line><xsl:call-template name="value"><xsl:with-param name="name">ShopZip</xsl:with-param></xsl:call-template><xsl:text> </xsl:text><xsl:call-template name="value"><xsl:with-param name="name">ShopCity</xsl:with-param></xsl:call-template></line>
      <line />
      <line style="bold">TAX FREE CHEQUE</line>
      <line>Cheque: <xsl:call-template name="value"><xsl:with-param name="name">DocIdentifierDelimitedCode</xsl:with-param></xsl:call-template></line>
      <line>Issued: <xsl:call-template name="value"><xsl:with-param name="name">IssueDate</xsl:with-param></xsl:call-template></line>
      <line>Traveller: <xsl:call-template name="value"><xsl:with-param name="name">FirstName</xsl:with-param></xsl:call-template><xsl:text> </xsl:text><xsl:call-template name="value"><xsl:with-param name="name">LastName</xsl:with-param></xsl:call-template></line>
      <line>Passport: <xsl:call-template name="value"><xsl:with-param name="name">PassportNumber</xsl:with-param></xsl:call-template></line>
      <line />
      <xsl:for-each select="(//*[local-name()='Amounts'])[1]/*">
        <line><xsl:value-of select="*[local-name()='ReceiptNumber']" /><xsl:text>  </xsl:text><xsl:value-of select="*[local-name()='GrossAmount']" /><xsl:text>  VAT </xsl:text><xsl:value-of select="*[local-name()='VATRate']" /><xsl:text>%</xsl:text></line>
      </xsl:for-each>
      <line />
      <line>Total gross: <xsl:call-template name="value"><xsl:with-param name="name">TotalGrossAmount</xsl:with-param></xsl:call-template></line>
      <line style="bold">Refund: <xsl:call-template name="value"><xsl:with-param name="name">TotalRefundAmount</xsl:with-param></xsl:call-template><xsl:text> </xsl:text><xsl:call-template name="value"><xsl:with-param name="name">RefundCurrencyCode</xsl:with-param></xsl:call-template></line>
      <line />
      <line><xsl:call-template name="value"><xsl:with-param name="name">DocIdentifierNumericCode</xsl:with-param></xsl:call-template></line>
    </receipt>
  </xsl:template>
</xsl:stylesheet>
