<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:template match="item">
    <entry name="{@name}"><xsl:value-of select=". * 2"/></entry>
  </xsl:template>
</xsl:stylesheet>
