<?xml version="1.0" encoding="utf-8"?>
<!-- Input transformation: an I1 request (Message/...) passes unchanged; the lines of a fixed-width file
     (MessageTemp: Header, Record..., Footer, fields named by FixedMapping.xml) become a ChequeRequest. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" encoding="utf-8" indent="yes" />

  <xsl:template match="@*|node()">
    <xsl:copy>
      <xsl:apply-templates select="@*|node()" />
    </xsl:copy>
  </xsl:template>

  <xsl:template match="/MessageTemp">
    <Message>
      <ChequeRequest>
        <ChequeDetails>
          <Amounts>
            <xsl:for-each select="Record">
              <DetailedAmount>
                <xsl:apply-templates select="*" mode="field" />
              </DetailedAmount>
            </xsl:for-each>
          </Amounts>
        </ChequeDetails>
        <TouristInfo>
          <xsl:apply-templates select="Header/*[not(self::ShopInvoiceNumber)]" mode="field" />
        </TouristInfo>
        <xsl:apply-templates select="Header/ShopInvoiceNumber | Footer/*" mode="field" />
      </ChequeRequest>
    </Message>
  </xsl:template>

  <xsl:template match="*" mode="field">
    <xsl:if test="normalize-space(.) != ''">
      <xsl:element name="{name()}">
        <xsl:value-of select="normalize-space(.)" />
      </xsl:element>
    </xsl:if>
  </xsl:template>
</xsl:stylesheet>
